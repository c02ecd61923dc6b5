// Stand-in for SLua's LuaInterface part (outside code): the C function delegate, the callback attribute
// and the two raw Lua calls the bindings make, handed to KeraLua (real Lua 5.4).
using System;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr l);

    // Marks the bindings' static functions; on .NET any static method can be called back from Lua.
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr l)
        {
            return KeraLua.Lua.FromIntPtr(l).GetTop();
        }

        public static void lua_pushstring(IntPtr l, string s)
        {
            KeraLua.Lua.FromIntPtr(l).PushString(s);
        }
    }
}
