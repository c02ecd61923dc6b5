// Stand-in for SLua's LuaObject and LuaDelegation (outside code), on KeraLua (real Lua 5.4): what the generated
// bindings (src/Lua_*.cs) call to move values between C# and Lua and to build their class tables.
// Values: numbers, strings and booleans as themselves, enums as integers, Vector2/Vector3/Quaternion as
// {x=,y=[,z=][,w=]} tables and Color as {r=,g=,b=,a=}, arrays as sequences, Lua functions as delegates or
// LuaFunction, other Lua tables as LuaTable, any other C# object as a userdata (always the same one for the same
// object) whose metatable is its class record.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;
using UnityEngine;

namespace SLua
{
    public class LuaObject
    {
        public static void pushValue(IntPtr l, bool b)
        {
            Lua.FromIntPtr(l).PushBoolean(b);
        }

        public static void pushValue(IntPtr l, int i)
        {
            Lua.FromIntPtr(l).PushInteger(i);
        }

        public static void pushValue(IntPtr l, float f)
        {
            Lua.FromIntPtr(l).PushNumber(f);
        }

        public static void pushValue(IntPtr l, object o)
        {
            pushVar(Lua.FromIntPtr(l), o);
        }

        // Unity objects convert to bool implicitly: without this overload pushValue(l, gameObject) would push a bool.
        public static void pushValue(IntPtr l, UnityEngine.Object o)
        {
            pushVar(Lua.FromIntPtr(l), o);
        }

        public static void pushEnum(IntPtr l, int e)
        {
            Lua.FromIntPtr(l).PushInteger(e);
        }

        public static object checkSelf(IntPtr l)
        {
            Lua L = Lua.FromIntPtr(l);
            object o = toUserObject(L, 1);
            if (o == null)
                throw new Exception("self expected at argument 1 (call the method with ':'), got " + L.TypeName(1));
            return o;
        }

        public static bool checkType<T>(IntPtr l, int p, out T v)
        {
            v = (T)toObject(Lua.FromIntPtr(l), p, typeof(T));
            return true;
        }

        public static bool checkType(IntPtr l, int p, ref Vector2 v)
        {
            v = (Vector2)toObject(Lua.FromIntPtr(l), p, typeof(Vector2));
            return true;
        }

        public static bool checkType(IntPtr l, int p, ref Vector3 v)
        {
            v = (Vector3)toObject(Lua.FromIntPtr(l), p, typeof(Vector3));
            return true;
        }

        public static bool checkType(IntPtr l, int p, ref Color v)
        {
            v = (Color)toObject(Lua.FromIntPtr(l), p, typeof(Color));
            return true;
        }

        public static bool checkEnum<T>(IntPtr l, int p, out T o) where T : struct
        {
            return checkType(l, p, out o);
        }

        public static bool checkArray<T>(IntPtr l, int p, out T[] ta)
        {
            return checkType(l, p, out ta);
        }

        // True when the arguments from index `from` on are exactly as many as t and each can become its type.
        public static bool matchType(IntPtr l, int total, int from, params Type[] t)
        {
            Lua L = Lua.FromIntPtr(l);
            if (total - from + 1 != t.Length)
                return false;
            for (int i = 0; i < t.Length; i++)
                if (!matches(L, from + i, t[i]))
                    return false;
            return true;
        }

        // The failed status the Lua-side wrapper turns into a Lua error.
        public static int error(IntPtr l, Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Lua L = Lua.FromIntPtr(l);
            L.PushBoolean(false);
            L.PushString(e.Message);
            return 2;
        }

        // Starts a class record, left on the stack for addMember until createTypeMetatable.
        public static void getTypeTable(IntPtr l, string name)
        {
            Lua L = Lua.FromIntPtr(l);
            LuaState.pushHelper(L, "class");
            L.PushString(name);
            L.Call(1, 1);
        }

        // A method; "X_s" is the static X, on the class table.
        public static void addMember(IntPtr l, LuaCSFunction func)
        {
            string name = func.Method.Name;
            if (name.EndsWith("_s"))
                addFunction(Lua.FromIntPtr(l), "cls", name.Substring(0, name.Length - 2), func);
            else
                addFunction(Lua.FromIntPtr(l), "methods", name, func);
        }

        // A property: obj.name reads through get and obj.name = v writes through set (ClassName.name if static).
        public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
        {
            Lua L = Lua.FromIntPtr(l);
            if (get != null)
                addFunction(L, instance ? "getters" : "sget", name, get);
            if (set != null)
                addFunction(L, instance ? "setters" : "sset", name, set);
        }

        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self)
        {
            createTypeMetatable(l, con, self, null);
        }

        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent)
        {
            Lua L = Lua.FromIntPtr(l);
            endClass(LuaState.of(L), L, con, self, parent, true);
        }

        internal static void addFunction(Lua L, string kind, string name, LuaCSFunction f)
        {
            L.GetField(-1, kind);
            L.PushString(name);
            LuaState.pushHelper(L, "wrap");
            LuaState.of(L).pushFunction(L, f);
            L.Call(1, 1);
            L.RawSet(-3);
            L.Pop(1);
        }

        // Finishes the class record on the stack top: constructor (called by calling the class table), parent
        // (whose members are inherited), the global of its name; returns its registry reference.
        internal static int endClass(LuaState s, Lua L, LuaCSFunction con, Type self, Type parent, bool export)
        {
            if (con != null)
            {
                LuaState.pushHelper(L, "wrap");
                s.pushFunction(L, con);
                L.Call(1, 1);
                L.SetField(-2, "ctor");
            }
            if (parent != null)
            {
                L.RawGetInteger(LuaRegistry.Index, classRef(s, L, parent));
                L.SetField(-2, "parent");
            }
            if (export)
            {
                LuaState.pushHelper(L, "export");
                L.GetField(-2, "name");
                L.GetField(-3, "cls");
                L.Call(2, 0);
            }
            int r = L.Ref(LuaRegistry.Index);
            s.classes[self] = r;
            return r;
        }

        internal static int classRef(LuaState s, Lua L, Type t)
        {
            int r;
            return s.classes.TryGetValue(t, out r) ? r : LuaReflection.bind(s, L, t);
        }

        internal static void pushVar(Lua L, object o)
        {
            if (o == null || o is UnityEngine.Object u && u == null)
            {
                L.PushNil();
                return;
            }
            TypeCode tc = Type.GetTypeCode(o.GetType());
            if (tc == TypeCode.Boolean)
                L.PushBoolean((bool)o);
            else if (tc == TypeCode.String)
                L.PushString((string)o);
            else if (tc >= TypeCode.SByte && tc <= TypeCode.UInt64)
                L.PushInteger(Convert.ToInt64(o));
            else if (tc >= TypeCode.Single && tc <= TypeCode.Decimal)
                L.PushNumber(Convert.ToDouble(o));
            else if (o is Vector2 v2)
                pushTable(L, "xy", v2.x, v2.y);
            else if (o is Vector3 v3)
                pushTable(L, "xyz", v3.x, v3.y, v3.z);
            else if (o is Quaternion q)
                pushTable(L, "xyzw", q.x, q.y, q.z, q.w);
            else if (o is Color c)
                pushTable(L, "rgba", c.r, c.g, c.b, c.a);
            else if (o is LuaVar v)
                v.push(L);
            else if (o is Array a)
            {
                L.CreateTable(a.Length, 0);
                for (int i = 0; i < a.Length; i++)
                {
                    pushVar(L, a.GetValue(i));
                    L.RawSetInteger(-2, i + 1);
                }
            }
            else
                pushObject(L, o);
        }

        static void pushTable(Lua L, string keys, params float[] values)
        {
            L.CreateTable(0, values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                L.PushNumber(values[i]);
                L.SetField(-2, keys[i].ToString());
            }
        }

        static void pushObject(Lua L, object o)
        {
            LuaState s = LuaState.of(L);
            int id;
            if (!s.objectIds.TryGetValue(o, out id))
            {
                int cls = classRef(s, L, o.GetType());
                s.objects.Add(o);
                s.objectIds[o] = id = s.objects.Count;
                LuaState.pushHelper(L, "objs");
                Marshal.WriteInt32(L.NewUserData(sizeof(int)), id);
                L.RawGetInteger(LuaRegistry.Index, cls);
                L.GetField(-1, "meta");
                L.Remove(-2);
                L.SetMetaTable(-2);
                L.RawSetInteger(-2, id);
                L.Pop(1);
            }
            LuaState.pushHelper(L, "objs");
            L.RawGetInteger(-1, id);
            L.Remove(-2);
        }

        // The C# object behind one of our userdata, or null.
        internal static object toUserObject(Lua L, int p)
        {
            p = L.AbsIndex(p);
            IntPtr ptr = L.Type(p) == LuaType.UserData ? L.ToUserData(p) : IntPtr.Zero;
            if (ptr == IntPtr.Zero)
                return null;
            LuaState s = LuaState.of(L);
            int id = Marshal.ReadInt32(ptr);
            if (id < 1 || id > s.objects.Count)
                return null;
            LuaState.pushHelper(L, "objs");
            L.RawGetInteger(-1, id);
            bool ours = L.RawEqual(-1, p);
            L.Pop(2);
            return ours ? s.objects[id - 1] : null;
        }

        // Whether the value at p can become a t.
        internal static bool matches(Lua L, int p, Type t)
        {
            p = L.AbsIndex(p);
            Type n = Nullable.GetUnderlyingType(t);
            if (t == typeof(object))
                return true;
            switch (L.Type(p))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !t.IsValueType || n != null;
                case LuaType.Boolean:
                    return (n ?? t) == typeof(bool);
                case LuaType.String:
                    return t == typeof(string);
                case LuaType.Number:
                    TypeCode tc = Type.GetTypeCode(n ?? t);
                    return tc >= TypeCode.SByte && tc <= TypeCode.Decimal;
                case LuaType.Function:
                    return t == typeof(LuaFunction) || t.IsSubclassOf(typeof(Delegate));
                case LuaType.UserData:
                    return t.IsInstanceOfType(toUserObject(L, p));
                case LuaType.Table:
                    t = n ?? t;
                    if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(LuaTable))
                        return true;
                    Type e = t.IsArray ? t.GetElementType() : isGeneric(t, typeof(List<>)) ? t.GetGenericArguments()[0] : null;
                    if (e == null)
                        return isGeneric(t, typeof(Dictionary<,>));
                    L.RawGetInteger(p, 1);
                    bool ok = L.IsNil(-1) || matches(L, -1, e);
                    L.Pop(1);
                    return ok;
            }
            return false;
        }

        static bool isGeneric(Type t, Type definition)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == definition;
        }

        // The value at p as a t; an exception names what was expected when it can't be one.
        internal static object toObject(Lua L, int p, Type t)
        {
            p = L.AbsIndex(p);
            if (!matches(L, p, t))
                throw new Exception(string.Format("{0} expected at argument {1}, got {2}", t.Name, p, L.TypeName(p)));
            t = Nullable.GetUnderlyingType(t) ?? t;
            switch (L.Type(p))
            {
                case LuaType.Boolean:
                    return L.ToBoolean(p);
                case LuaType.String:
                    return L.ToString(p, false);
                case LuaType.Number:
                    if (t == typeof(object) || t == typeof(double))
                        return L.ToNumber(p);
                    if (t == typeof(float) || t == typeof(decimal))
                        return Convert.ChangeType(L.ToNumber(p), t);
                    long i = L.IsInteger(p) ? L.ToInteger(p) : (long)L.ToNumber(p);
                    return t.IsEnum ? Enum.ToObject(t, i) : Convert.ChangeType(i, t);
                case LuaType.UserData:
                    return toUserObject(L, p);
                case LuaType.Function:
                    LuaFunction f = (LuaFunction)toVar(L, p);
                    return t.IsSubclassOf(typeof(Delegate)) ? makeDelegate(f, t) : f;
                case LuaType.Table:
                    return tableTo(L, p, t);
            }
            return null;
        }

        static object tableTo(Lua L, int p, Type t)
        {
            if (t == typeof(Vector2))
                return new Vector2(field(L, p, "x"), field(L, p, "y"));
            if (t == typeof(Vector3))
                return new Vector3(field(L, p, "x"), field(L, p, "y"), field(L, p, "z"));
            if (t == typeof(Quaternion))
                return new Quaternion(field(L, p, "x"), field(L, p, "y"), field(L, p, "z"), field(L, p, "w"));
            if (t == typeof(Color))
                return new Color(field(L, p, "r"), field(L, p, "g"), field(L, p, "b"), field(L, p, "a", 1));
            int n = (int)L.RawLen(p);
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), n);
                for (int i = 0; i < n; i++)
                    a.SetValue(element(L, p, i + 1, t.GetElementType()), i);
                return a;
            }
            if (isGeneric(t, typeof(List<>)))
            {
                IList list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; i++)
                    list.Add(element(L, p, i + 1, t.GetGenericArguments()[0]));
                return list;
            }
            if (isGeneric(t, typeof(Dictionary<,>)))
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(t);
                Type[] kv = t.GetGenericArguments();
                L.PushNil();
                while (L.Next(p))
                {
                    d[toObject(L, -2, kv[0])] = toObject(L, -1, kv[1]);
                    L.Pop(1);
                }
                return d;
            }
            return toVar(L, p);
        }

        static object element(Lua L, int p, int i, Type t)
        {
            L.RawGetInteger(p, i);
            object v = toObject(L, -1, t);
            L.Pop(1);
            return v;
        }

        static float field(Lua L, int p, string key, float missing = 0)
        {
            L.PushString(key);
            L.RawGet(p);
            float v = L.IsNil(-1) ? missing : (float)L.ToNumber(-1);
            L.Pop(1);
            return v;
        }

        // The LuaFunction or LuaTable for the value at p: one registry reference, and one C# object, per Lua value.
        internal static LuaVar toVar(Lua L, int p)
        {
            LuaState s = LuaState.of(L);
            int r = refOf(L, p);
            LuaVar v;
            if (!s.vars.TryGetValue(r, out v))
                s.vars[r] = v = L.Type(p) == LuaType.Function ? new LuaFunction(s, r) : (LuaVar)new LuaTable(s, r);
            return v;
        }

        internal static int refOf(Lua L, int p)
        {
            p = L.AbsIndex(p);
            LuaState.pushHelper(L, "refs");
            L.PushCopy(p);
            L.RawGet(-2);
            int r = (int)L.ToInteger(-1);
            L.Pop(1);
            if (r == 0)
            {
                L.PushCopy(p);
                r = L.Ref(LuaRegistry.Index);
                L.PushCopy(p);
                L.PushInteger(r);
                L.RawSet(-3);
            }
            L.Pop(1);
            return r;
        }

        // A delegate of type t calling f (the same one for the same f and t, so that -= finds it).
        static Delegate makeDelegate(LuaFunction f, Type t)
        {
            Delegate d;
            if (f.state.delegates.TryGetValue((f.reference, t), out d))
                return d;
            MethodInfo invoke = t.GetMethod("Invoke");
            ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression body = Expression.Call(Expression.Constant(f), typeof(LuaFunction).GetMethod("call"),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
            if (invoke.ReturnType != typeof(void))
                body = Expression.Convert(Expression.Call(typeof(LuaObject).GetMethod("changeType", BindingFlags.NonPublic | BindingFlags.Static),
                    body, Expression.Constant(invoke.ReturnType)), invoke.ReturnType);
            d = Expression.Lambda(t, body, ps).Compile();
            f.state.delegates[(f.reference, t)] = d;
            return d;
        }

        static object changeType(object o, Type t)
        {
            if (o == null || t.IsInstanceOfType(o))
                return o == null && t.IsValueType ? Activator.CreateInstance(t) : o;
            return t.IsEnum ? Enum.ToObject(t, Convert.ToInt64(o)) : Convert.ChangeType(o, t);
        }

        // A delegate from a Lua function (op 0, =), {"+=", f} (op 1) or {"-=", f} (op 2).
        internal static int toDelegate(Lua L, int p, Type t, out Delegate d)
        {
            p = L.AbsIndex(p);
            if (L.Type(p) != LuaType.Table)
            {
                d = (Delegate)toObject(L, p, t);
                return 0;
            }
            L.RawGetInteger(p, 1);
            string op = L.Type(-1) == LuaType.String ? L.ToString(-1, false) : null;
            L.Pop(1);
            if (op != "+=" && op != "-=")
                throw new Exception("a function, {\"+=\", f} or {\"-=\", f} expected at argument " + p);
            d = (Delegate)element(L, p, 2, t);
            return op == "+=" ? 1 : 2;
        }
    }

    public class LuaDelegation : LuaObject
    {
        public static int checkDelegate<T>(IntPtr l, int p, out T ua)
        {
            Delegate d;
            int op = toDelegate(Lua.FromIntPtr(l), p, typeof(T), out d);
            ua = (T)(object)d;
            return op;
        }
    }
}
