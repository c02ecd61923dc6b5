/*
 * Names the six Unity MonoBehaviour lifecycle callbacks as enum values.
 */
namespace sluaAux
{
    public enum ELuaMonoFunc
    {
        Awake,
        Start,
        Update,
        OnEnable,
        OnDisable,
        OnDestroy,
    }

}
