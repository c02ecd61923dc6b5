/*
 * On Awake, hands uiRoot to UIManager, runs mainScript in the shared SLua state, and binds the
 * table the script returns to a luaMonoBehaviour added to uiRoot.
 */
using sluaAux;
using SLua;
using UI.Controller;
using UnityEngine;

/// <summary>
/// 场景的启动组件：启动lua虚拟机，设置uiRoot，运行主lua脚本，由uiRoot上的luaMonoBehaviour驱动脚本返回的表
/// </summary>
public class GameLauncher : MonoBehaviour
{
    public GameObject uiRoot;

    //主lua脚本的内容
    public string mainScript;

    void Awake()
    {
        UIManager.uiRoot = uiRoot;
        LuaTable table = luaSvrManager.getInstance().luaSvr.luaState.doString(mainScript, "main") as LuaTable;
        uiRoot.AddComponent<luaMonoBehaviour>().Bind(table);
    }
}
