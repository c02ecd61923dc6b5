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
        public static GameObject uiRoot;

        public static void CallLuaFuncParam(string funcName, string sParam, int iParam)
        {
            LuaFunction func = luaSvrManager.getInstance().luaSvr.luaState.getFunction(funcName);
            if (func == null)
            {
                Debug.LogError("lua function not found: " + funcName);
                return;
            }
            func.call(sParam, iParam);
        }

        public static void CallLuaFuncCall(string funcName, GameObject go)
        {
            LuaFunction func = luaSvrManager.getInstance().luaSvr.luaState.getFunction(funcName);
            if (func == null)
            {
                Debug.LogError("lua function not found: " + funcName);
                return;
            }
            func.call(go);
        }
    }
}
