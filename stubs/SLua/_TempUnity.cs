// TEMPORARY placeholder until the Unity stand-in's object model lands on main; deleted at that merge.
namespace UnityEngine
{
    public class Object
    {
    }
}
