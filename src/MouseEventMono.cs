/*
 * Passes hover, press, click, drag-over and drag-end events from its private handlers to C#
 * delegates. Hover, press and click also go to Lua functions registered by name. Each handler
 * calls its delegate first, then the Lua callback. Type codes 1, 2 and 3 mean hover, press and
 * click in both RegisterLuaHandler and RunLuaCallback.
 */
using UnityEngine;
using SLua;
using LuaInterface;
using sluaAux;
using Utils;

//suppost Multi Monobehaviour support implmented Ihover,ipress,iclick,idrag

[CustomLuaClassAttribute]
public class MouseEventMono : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void DragDelegate(GameObject draged, GameObject to);
    public VoidDelegate onMouseDown;
    public VoidDelegate onMouseUp;
    public VoidDelegate onHover;
    public VoidDelegate onClick;
    public DragDelegate onDragOver;
    public VoidDelegate onDragEnd;

    string _luaCallbackOnHover = null;
    string _luaCallbackOnPress = null;
    string _luaCallbackOnClick = null;

    void OnHover(bool isOver)
    {
        // Only entering hover fires anything; isOver false calls nothing.
        if (isOver && null != onHover)
            onHover(gameObject);
        if (isOver)
            RunLuaCallback(1);
    }

    void OnDragOver(object draggedObject)
    {
        if (null != onDragOver)
        {
            // A non-GameObject argument makes this cast throw InvalidCastException.
            var go = (GameObject)draggedObject;
            onDragOver(go, gameObject);
        }

    }

    void OnDragEnd()
    {
        if (null != onDragEnd)
            onDragEnd(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (null != onMouseDown)
                onMouseDown(gameObject);
            // The Lua press callback runs only on press-down. Release reaches onMouseUp alone.
            RunLuaCallback(2);
        }
        else
        {
            if (null != onMouseUp)
                onMouseUp(gameObject);
        }

    }

    void OnClick()
    {
        if (null != onClick)
            onClick(gameObject);
        RunLuaCallback(3);
    }

    /// <summary>
    /// Types other than 1–3 are ignored. Registering null or an empty name turns that callback off,
    /// because RunLuaCallback skips empty names.
    /// </summary>
    public void RegisterLuaHandler(int nType, string luaCallback)
    {
        if (nType == 1)
        {
            _luaCallbackOnHover = luaCallback;
        }
        else if (nType == 2)
        {
            _luaCallbackOnPress = luaCallback;
        }
        else if (nType == 3)
        {
            _luaCallbackOnClick = luaCallback;
        }
    }

    void RunLuaCallback(int nType)
    {
        if (nType == 1)
        {
            if (string.IsNullOrEmpty(_luaCallbackOnHover) == false)
            {
                // The function is looked up by name in the shared Lua state on every call, not
                // cached at registration.
                LuaFunction func = luaSvrManager.getInstance().luaSvr.luaState.getFunction(_luaCallbackOnHover);

                func.call(gameObject);
            }
            return;
        }
        else if (nType == 2)
        {
            if (string.IsNullOrEmpty(_luaCallbackOnPress) == false)
            {
                LuaFunction func = luaSvrManager.getInstance().luaSvr.luaState.getFunction(_luaCallbackOnPress);

                func.call(gameObject);
            }
            return;
        }
        if (nType == 3)
        {
            if (string.IsNullOrEmpty(_luaCallbackOnClick) == false)
            {
                LuaFunction func = luaSvrManager.getInstance().luaSvr.luaState.getFunction(_luaCallbackOnClick);

                func.call(gameObject);
            }
            return;

        }
    }
}
