// Stand-in for SLua's export attributes (outside code). LuaSvr binds the types so marked that have no
// Lua_* class by reflection, and leaves out members marked DoNotToLua.
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
    public class CustomLuaClassAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class CustomExLuaClassAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DoNotToLuaAttribute : Attribute
    {
    }
}
