/*
 * Forwards Unity lifecycle messages to same-named functions in a bound Lua table, passing the
 * table as self. Bind attaches the table and exposes gameObject and transform on it.
 */
using SLua;
using UnityEngine;

namespace sluaAux
{
    /// <summary>
    /// 把MonoBehaviour的消息转给lua表里同名的函数: table:Awake() ... table:Update(dt)
    /// </summary>
    public class luaMonoBehaviour : MonoBehaviour
    {
        public LuaTable luaTable;

        /// <summary>
        /// 绑定lua表，表的gameObject/transform指向本物体，随后转发Awake和OnEnable
        /// </summary>
        public void Bind(LuaTable table)
        {
            luaTable = table;
            luaTable["gameObject"] = gameObject;
            luaTable["transform"] = transform;
            // Before Bind, luaTable is null and CallLuaFunc returns at once, so any earlier
            // OnEnable did nothing. Bind replays Awake and OnEnable for the table.
            CallLuaFunc(ELuaMonoFunc.Awake);
            CallLuaFunc(ELuaMonoFunc.OnEnable);
        }

        public void CallLuaFunc(ELuaMonoFunc func, params object[] args)
        {
            if (luaTable == null)
            {
                return;
            }
            // The enum member's name is the Lua key, so Lua functions must be spelled exactly as
            // the ELuaMonoFunc members; missing ones are skipped.
            LuaFunction f = luaTable[func.ToString()] as LuaFunction;
            if (f != null)
            {
                object[] param = new object[args.Length + 1];
                param[0] = luaTable;
                args.CopyTo(param, 1);
                f.call(param);
            }
        }

        void Start()
        {
            CallLuaFunc(ELuaMonoFunc.Start);
        }

        void Update()
        {
            // Lua receives the frame time as the argument after self.
            CallLuaFunc(ELuaMonoFunc.Update, Time.deltaTime);
        }

        void OnEnable()
        {
            CallLuaFunc(ELuaMonoFunc.OnEnable);
        }

        void OnDisable()
        {
            CallLuaFunc(ELuaMonoFunc.OnDisable);
        }

        void OnDestroy()
        {
            CallLuaFunc(ELuaMonoFunc.OnDestroy);
        }
    }
}
