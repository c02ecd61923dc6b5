// Stand-in for SLua's code generator (outside code): binds a type that has no Lua_* class by reflection, with
// the generated bindings' conventions. Public methods (overloads chosen by argument count, then by argument
// types; a lone overload of that count takes a number for a string; out and ref values come back after the
// result), fields and properties, static ones on the class table
// (ClassName.F(...)) and instance ones through obj:F(...) / obj.p; calling the class table constructs.
// Inherited members are bound with the type's own; members marked [DoNotToLua] are left out.
using System;
using System.Linq;
using System.Reflection;
using KeraLua;

namespace SLua
{
    static class LuaReflection
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        internal static bool exported(Type t)
        {
            return (t.IsDefined(typeof(CustomLuaClassAttribute), false) || t.IsDefined(typeof(CustomExLuaClassAttribute), false))
                && !t.ContainsGenericParameters;
        }

        // Builds the class record of t (for an enum, only the global table of its values); returns its reference.
        internal static int bind(LuaState s, Lua L, Type t)
        {
            string name = (t.FullName ?? t.Name).Replace('+', '.');
            if (t.IsEnum)
            {
                LuaState.pushHelper(L, "export");
                L.PushString(name);
                L.NewTable();
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    L.PushInteger(Convert.ToInt64(f.GetValue(null)));
                    L.SetField(-2, f.Name);
                }
                L.Call(2, 0);
                return 0;
            }
            LuaState.pushHelper(L, "class");
            L.PushString(name);
            L.Call(1, 1);
            foreach (var g in t.GetMethods(All).Where(m => usable(m) && !m.ContainsGenericParameters).GroupBy(m => (m.Name, m.IsStatic)))
            {
                MethodBase[] ms = g.ToArray();
                int from = g.Key.IsStatic ? 1 : 2;
                LuaObject.addFunction(L, g.Key.IsStatic ? "cls" : "methods", g.Key.Name, l => invoke(l, ms, from));
            }
            var members = t.GetFields(All).Cast<MemberInfo>()
                .Concat(t.GetProperties(All).Where(p => p.GetIndexParameters().Length == 0))
                .Where(usable).GroupBy(m => m.Name).Select(g => g.First());
            foreach (MemberInfo m in members)
            {
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                bool isStatic = f != null ? f.IsStatic : (p.GetGetMethod() ?? p.GetSetMethod()).IsStatic;
                if (f != null || p.GetGetMethod() != null)
                    LuaObject.addFunction(L, isStatic ? "sget" : "getters", m.Name, l => get(l, m, isStatic));
                if (f != null ? !f.IsInitOnly && !f.IsLiteral : p.GetSetMethod() != null)
                    LuaObject.addFunction(L, isStatic ? "sset" : "setters", m.Name, l => set(l, m, isStatic));
            }
            ConstructorInfo[] cs = t.GetConstructors();
            return LuaObject.endClass(s, L, cs.Length > 0 ? l => invoke(l, cs, 1) : null, t, null, exported(t));
        }

        static bool usable(MemberInfo m)
        {
            return !m.IsDefined(typeof(DoNotToLuaAttribute), true);
        }

        static Type elem(Type t)
        {
            return t.IsByRef ? t.GetElementType() : t;
        }

        // Arguments start at `from` (2 for an instance method, after self).
        static int invoke(IntPtr l, MethodBase[] ms, int from)
        {
            Lua L = Lua.FromIntPtr(l);
            try
            {
                int n = L.GetTop() - from + 1;
                object self = from == 2 ? LuaObject.checkSelf(l) : null;
                // As SLua reads a string argument (lua_tostring, which turns the number on the stack into its text),
                // a method that no other overload competes with at this count takes a number for a string.
                MethodBase[] fit = ms.Where(m => takes(m, n)).ToArray();
                for (int i = 0; fit.Length == 1 && i < n; i++)
                    if (fit[0].GetParameters().Where(p => !p.IsOut).ElementAt(i).ParameterType == typeof(string) && L.Type(from + i) == LuaType.Number)
                        L.ToString(from + i, false);
                foreach (MethodBase m in ms.OrderBy(m => m.GetParameters().Count(p => !p.IsOut) != n))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    ParameterInfo[] ins = ps.Where(p => !p.IsOut).ToArray();
                    if (!takes(m, n) || !Enumerable.Range(0, n).All(i => LuaObject.matches(L, from + i, elem(ins[i].ParameterType))))
                        continue;
                    object[] args = new object[ps.Length];
                    for (int i = 0, a = from; i < ps.Length; i++)
                    {
                        if (ps[i].IsOut)
                            continue;
                        args[i] = a < from + n ? LuaObject.toObject(L, a, elem(ps[i].ParameterType)) : ps[i].DefaultValue;
                        a++;
                    }
                    object ret = m is ConstructorInfo c ? c.Invoke(args) : m.Invoke(self, args);
                    L.PushBoolean(true);
                    int count = 1;
                    if (!(m is MethodInfo mi && mi.ReturnType == typeof(void)))
                    {
                        LuaObject.pushVar(L, ret);
                        count++;
                    }
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if (ps[i].ParameterType.IsByRef)
                        {
                            LuaObject.pushVar(L, args[i]);
                            count++;
                        }
                    }
                    return count;
                }
                throw new Exception("No matched override function " + ms[0].Name + " to call");
            }
            catch (Exception e)
            {
                return LuaObject.error(l, e);
            }
        }

        // Whether m takes n arguments (its optional ones may be left out).
        static bool takes(MethodBase m, int n)
        {
            ParameterInfo[] ins = m.GetParameters().Where(p => !p.IsOut).ToArray();
            return n <= ins.Length && n >= ins.Count(p => !p.IsOptional);
        }

        static object getValue(MemberInfo m, object self)
        {
            return m is FieldInfo f ? f.GetValue(self) : ((PropertyInfo)m).GetValue(self);
        }

        static int get(IntPtr l, MemberInfo m, bool isStatic)
        {
            try
            {
                object v = getValue(m, isStatic ? null : LuaObject.checkSelf(l));
                Lua L = Lua.FromIntPtr(l);
                L.PushBoolean(true);
                LuaObject.pushVar(L, v);
                return 2;
            }
            catch (Exception e)
            {
                return LuaObject.error(l, e);
            }
        }

        // The value is at 2; a delegate member also takes {"+=", f} and {"-=", f}.
        static int set(IntPtr l, MemberInfo m, bool isStatic)
        {
            try
            {
                Lua L = Lua.FromIntPtr(l);
                object self = isStatic ? null : LuaObject.checkSelf(l);
                FieldInfo f = m as FieldInfo;
                Type t = f != null ? f.FieldType : ((PropertyInfo)m).PropertyType;
                object v;
                if (t.IsSubclassOf(typeof(Delegate)))
                {
                    Delegate d;
                    int op = LuaObject.toDelegate(L, 2, t, out d);
                    Delegate old = op == 0 ? null : (Delegate)getValue(m, self);
                    v = op == 0 ? d : op == 1 ? Delegate.Combine(old, d) : Delegate.Remove(old, d);
                }
                else
                    v = LuaObject.toObject(L, 2, t);
                if (f != null)
                    f.SetValue(self, v);
                else
                    ((PropertyInfo)m).SetValue(self, v);
                L.PushBoolean(true);
                return 1;
            }
            catch (Exception e)
            {
                return LuaObject.error(l, e);
            }
        }
    }
}
