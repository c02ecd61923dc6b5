/*
 * Lets Lua start a MoveToPoint move and manage its end-of-move callback. StartToMove converts a
 * Lua function into a MoveToPoint.MoveEndDelegate and hands it to the component with the move
 * settings. MoveEndCallBack is registered with a setter only, so Lua can write it but not read it.
 */
using System;
using LuaInterface;
using UnityEngine;

public class Lua_MoveToPoint : SLua.LuaObject
{
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int StartToMove(IntPtr l)
    {
        Vector3 endPos = default(Vector3);
        try
        {
            MoveToPoint self = (MoveToPoint)checkSelf(l);
            checkType(l, 2, ref endPos);
            float duration;
            checkType(l, 3, out duration);
            float angle;
            checkType(l, 4, out angle);
            float radian;
            checkType(l, 5, out radian);
            MoveToPoint.MoveEndDelegate moveEnd;
            // The callback is argument 6, after endPos, duration, angle and radian. The Lua
            // function is wrapped as the component's delegate type.
            SLua.LuaDelegation.checkDelegate(l, 6, out moveEnd);
            self.StartToMove(endPos, duration, angle, radian, moveEnd);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MoveEndCallBack(IntPtr l)
    {
        try
        {
            MoveToPoint self = (MoveToPoint)checkSelf(l);
            MoveToPoint.MoveEndDelegate callBack;
            // op tells how Lua assigned: 0 replaces the callback, 1 adds to it and 2 removes from
            // it. Any other value leaves the callback unchanged but still returns true.
            int op = SLua.LuaDelegation.checkDelegate(l, 2, out callBack);
            if (op == 0)
            {
                self.MoveEndCallBack = callBack;
            }
            else if (op == 1)
            {
                self.MoveEndCallBack += callBack;
            }
            else if (op == 2)
            {
                self.MoveEndCallBack -= callBack;
            }
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    public static void reg(IntPtr l)
    {
        getTypeTable(l, "MoveToPoint");
        addMember(l, new LuaCSFunction(StartToMove));
        // The null getter is what makes MoveEndCallBack write-only from Lua.
        addMember(l, "MoveEndCallBack", null, new LuaCSFunction(set_MoveEndCallBack), true);
        createTypeMetatable(l, null, typeof(MoveToPoint), typeof(MonoBehaviour));
    }
}
