// Stand-in for SLua's attributes (outside code): they mark what the binding generator exports to Lua.
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Interface)]
    public class CustomLuaClassAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Struct)]
    public class CustomExLuaClassAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class DoNotToLuaAttribute : Attribute { }
}
