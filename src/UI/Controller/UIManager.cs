/*
 * Calls Lua functions by name from C#. GetLuaFunc resolves a name to a function and, for
 * "table:func" names, to its table as well. Both Call methods pass that table first, as Lua's
 * self, before their own arguments. An unresolved name logs an error and the call does nothing.
 */
using SLua;
using sluaAux;
using UnityEngine;

namespace UI.Controller
{
    /// <summary>
    /// C#调用lua: "表名:函数名"以表为self调用，否则调用全局函数；数据放在uiRoot的ComponentData上
    /// </summary>
    public static class UIManager
    {
        /// <summary>
        /// Shared root object whose ComponentData carries values for Lua, as SkillStageBullet does
        /// with the skill id.
        /// </summary>
        public static GameObject uiRoot;

        public static void CallLuaFuncParam(string funcName, string sParam, int iParam)
        {
            LuaTable table;
            LuaFunction func = GetLuaFunc(funcName, out table);
            if (func == null)
            {
                return;
            }
            if (table != null)
            {
                func.call(table, sParam, iParam);
            }
            else
            {
                func.call(sParam, iParam);
            }
        }

        public static void CallLuaFuncCall(string funcName, GameObject go)
        {
            LuaTable table;
            LuaFunction func = GetLuaFunc(funcName, out table);
            if (func == null)
            {
                return;
            }
            if (table != null)
            {
                func.call(table, go);
            }
            else
            {
                func.call(go);
            }
        }

        /// <summary>
        /// "a.b:f"取表a.b里的函数f(table为a.b)，否则按路径取全局函数；找不到时报错并返回null
        /// </summary>
        static LuaFunction GetLuaFunc(string funcName, out LuaTable table)
        {
            LuaState luaState = luaSvrManager.getInstance().luaSvr.luaState;
            // The split is at the last colon, so "ui.shop:open" looks up the table ui.shop and its
            // field open. A missing table also yields null.
            int colon = funcName.LastIndexOf(':');
            table = colon < 0 ? null : luaState.getTable(funcName.Substring(0, colon));
            LuaFunction func = colon < 0 ? luaState.getFunction(funcName)
                : table == null ? null : table[funcName.Substring(colon + 1)] as LuaFunction;
            if (func == null)
            {
                Debug.LogError("lua function not found: " + funcName);
            }
            return func;
        }
    }
}
