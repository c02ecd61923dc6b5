using UnityEngine;

namespace UI.Controller
{
    public static class UIManager
    {
        public static GameObject uiRoot;
        public static void CallLuaFuncParam(string name, string s, int i) { }
        public static void CallLuaFuncCall(string name, GameObject go) { }
    }
}
