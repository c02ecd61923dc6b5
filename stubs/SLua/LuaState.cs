// Stand-in for SLua's LuaState, LuaFunction, LuaTable and LuaSvr (outside code), on KeraLua (real Lua 5.4).
// One LuaState is one VM; it keeps the C# side of the VM: the object cache (the same C# object is always the
// same userdata), the class records and the C functions handed to Lua (kept so they are never collected).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using KeraLua;

namespace SLua
{
    public class LuaState
    {
        // The Lua half: every C function's leading status is stripped by wrap, which raises the Lua error there,
        // since nothing in C# may raise one. class builds a class record: methods, getters and setters for the
        // instances (their userdata metatable), the class table with its statics, sget/sset for static
        // properties, ctor, and the parent record whose members are inherited.
        const string Boot = @"
local write = ...
local H = {objs = {}, refs = {}, traceback = debug.traceback}
local function check(ok, ...)
    if not ok then error(..., 2) end
    return ...
end
function H.wrap(f)
    return function(...) return check(f(...)) end
end
function H.class(name)
    local C = {name = name, methods = {}, getters = {}, setters = {}, sget = {}, sset = {}, cls = {}}
    local function find(kind, k)
        local c = C
        repeat
            local v = c[kind][k]
            if v ~= nil then return v end
            c = c.parent
        until not c
    end
    local function missing(k) error(""'"" .. tostring(k) .. ""' is not a member of "" .. name, 3) end
    C.meta = {
        __name = name,
        __index = function(u, k)
            local f = find('methods', k)
            if f then return f end
            f = find('getters', k)
            if f then return f(u) end
            missing(k)
        end,
        __newindex = function(u, k, v)
            local f = find('setters', k)
            if f then return f(u, v) end
            missing(k)
        end,
    }
    setmetatable(C.cls, {
        __index = function(t, k)
            local f = find('sget', k)
            if f then return f(t) end
            local c = C.parent
            while c do
                f = rawget(c.cls, k)
                if f ~= nil then return f end
                c = c.parent
            end
            missing(k)
        end,
        __newindex = function(t, k, v)
            local f = find('sset', k)
            if f then return f(t, v) end
            missing(k)
        end,
        __call = function(t, ...)
            if not C.ctor then error(name .. ' has no constructor', 2) end
            return C.ctor(...)
        end,
    })
    return C
end
function H.export(name, v)
    local t, short = _G, name:match('[^.]+$')
    for part in name:gmatch('([^.]+)%.') do
        if rawget(t, part) == nil then rawset(t, part, {}) end
        t = rawget(t, part)
    end
    rawset(t, short, v)
    if t ~= _G and rawget(_G, short) == nil then rawset(_G, short, v) end
end
function H.resolve(path)
    local v = _G
    for part in path:gmatch('[^.]+') do
        if v == nil then return nil end
        v = v[part]
    end
    return v
end
function print(...)
    local t = table.pack(...)
    for i = 1, t.n do t[i] = tostring(t[i]) end
    write(table.concat(t, '\t'))
end
return H
";
        static readonly ConcurrentDictionary<IntPtr, LuaState> states = new ConcurrentDictionary<IntPtr, LuaState>();

        internal readonly Lua L;
        internal readonly List<object> objects = new List<object>();
        internal readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        internal readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        internal readonly Dictionary<int, LuaVar> vars = new Dictionary<int, LuaVar>();
        internal readonly Dictionary<(int, Type), Delegate> delegates = new Dictionary<(int, Type), Delegate>();
        readonly List<KeraLua.LuaFunction> keep = new List<KeraLua.LuaFunction>();

        public LuaState()
        {
            L = new Lua();
            L.Encoding = Encoding.UTF8;
            states[L.Handle] = this;
            L.LoadString(Boot, "slua");
            pushFunction(L, l =>
            {
                Console.Out.WriteLine(Lua.FromIntPtr(l).ToString(1, false));
                return 0;
            });
            L.Call(1, 1);
            L.SetField((int)LuaRegistry.Index, "slua");
        }

        internal static LuaState of(Lua L)
        {
            return states[L.MainThread.Handle];
        }

        // Pushes a C# function as a Lua C function and keeps its delegate alive as long as the VM.
        internal void pushFunction(Lua L, LuaInterface.LuaCSFunction f)
        {
            KeraLua.LuaFunction kf = f.Invoke;
            keep.Add(kf);
            L.PushCFunction(kf);
        }

        internal static void pushHelper(Lua L, string name)
        {
            L.GetField(LuaRegistry.Index, "slua");
            L.GetField(-1, name);
            L.Remove(-2);
        }

        // Runs the function below nargs arguments on the stack; returns its first result; a Lua error becomes an exception.
        internal static object pcall(Lua L, int nargs)
        {
            int top = L.GetTop() - nargs - 1;
            pushHelper(L, "traceback");
            L.Insert(top + 1);
            var status = L.PCall(nargs, 1, top + 1);
            object result = status == LuaStatus.OK ? LuaObject.toObject(L, -1, typeof(object)) : null;
            string message = status == LuaStatus.OK ? null : L.ToString(-1, false) ?? "a " + L.TypeName(-1) + " was raised";
            L.SetTop(top);
            if (message != null)
                throw new Exception(message);
            return result;
        }

        public object doString(string chunk, string chunkName = "chunk")
        {
            if (L.LoadString(chunk, chunkName) != LuaStatus.OK)
            {
                string message = L.ToString(-1, false);
                L.Pop(1);
                throw new Exception(message);
            }
            return pcall(L, 0);
        }


        // The value at a dotted path from the globals ("a.b.f"), or null where there is none (or indexing raised).
        public object this[string path]
        {
            get
            {
                pushHelper(L, "resolve");
                L.PushString(path);
                try
                {
                    return pcall(L, 1);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public LuaTable getTable(string path)
        {
            return this[path] as LuaTable;
        }

        public LuaFunction getFunction(string path)
        {
            return this[path] as LuaFunction;
        }
    }

    // A Lua function or table held from C#, by a registry reference.
    public class LuaVar
    {
        internal readonly LuaState state;
        internal readonly int reference;

        internal LuaVar(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        internal void push(Lua L)
        {
            L.RawGetInteger(LuaRegistry.Index, reference);
        }
    }

    public class LuaFunction : LuaVar
    {
        internal LuaFunction(LuaState state, int reference) : base(state, reference)
        {
        }

        // Calls the function with the arguments; returns its first result. A Lua error is logged with its
        // traceback and gives null.
        public object call(params object[] args)
        {
            Lua L = state.L;
            push(L);
            args = args ?? new object[] { null };
            foreach (object a in args)
                LuaObject.pushVar(L, a);
            try
            {
                return LuaState.pcall(L, args.Length);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
                return null;
            }
        }
    }

    public class LuaTable : LuaVar
    {
        internal LuaTable(LuaState state, int reference) : base(state, reference)
        {
        }

        public object this[string key]
        {
            get
            {
                Lua L = state.L;
                push(L);
                L.PushString(key);
                L.GetTable(-2);
                object v = LuaObject.toObject(L, -1, typeof(object));
                L.Pop(2);
                return v;
            }
            set
            {
                Lua L = state.L;
                push(L);
                L.PushString(key);
                LuaObject.pushVar(L, value);
                L.SetTable(-3);
                L.Pop(1);
            }
        }
    }

    // Starts the VM; init() registers every Lua_* class of the loaded assemblies (parents first), then binds the
    // [CustomLuaClass]/[CustomExLuaClass] types that have none by reflection: SLua's generated bind list.
    public class LuaSvr
    {
        public LuaState luaState;

        public LuaSvr()
        {
            luaState = new LuaState();
        }

        public void init()
        {
            var types = assemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .ToList();
            var binds = types.Where(t => t.Name.StartsWith("Lua_") && t.IsSubclassOf(typeof(LuaObject))
                && t.GetMethod("reg", BindingFlags.Public | BindingFlags.Static, new[] { typeof(IntPtr) }) != null);
            foreach (Type b in binds.OrderBy(b => depth(b.Assembly.GetType(b.Name.Substring(4)))))
                b.GetMethod("reg", new[] { typeof(IntPtr) }).Invoke(null, new object[] { luaState.L.Handle });
            foreach (Type t in types.Where(LuaReflection.exported))
                if (!luaState.classes.ContainsKey(t))
                    LuaReflection.bind(luaState, luaState.L, t);
        }

        // The loaded assemblies that use the stand-in, and those they reference (not loaded until used) that do.
        static IEnumerable<Assembly> assemblies()
        {
            string stubs = typeof(LuaObject).Assembly.GetName().Name;
            var seen = new HashSet<string>();
            var todo = new Stack<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (todo.Count > 0)
            {
                Assembly a = todo.Pop();
                if (!seen.Add(a.FullName) || a != typeof(LuaObject).Assembly && !a.GetReferencedAssemblies().Any(n => n.Name == stubs))
                    continue;
                yield return a;
                foreach (AssemblyName n in a.GetReferencedAssemblies())
                {
                    try { todo.Push(Assembly.Load(n)); }
                    catch (Exception) { }
                }
            }
        }

        static int depth(Type t)
        {
            int d = 0;
            for (; t != null; t = t.BaseType)
                d++;
            return d;
        }
    }
}
