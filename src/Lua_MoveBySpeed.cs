/*
 * Exposes a MoveBySpeed component to Lua through SLua. Each static function reads the instance
 * from stack slot 1 with checkSelf and any further arguments from slot 2 onward. It then calls the
 * component or touches one of its fields, pushes true followed by any result, and returns how many
 * values it pushed. Any exception is caught and passed to error, whose return value becomes the
 * function's result. reg builds the "MoveBySpeed" type table in order: it opens the table, adds
 * the four methods and four get/set properties, and finishes with createTypeMetatable.
 */
using System;
using LuaInterface;
using UnityEngine;

public class Lua_MoveBySpeed : SLua.LuaObject
{
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetSpeed(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            float speed = self.GetSpeed();
            pushValue(l, true);
            pushValue(l, speed);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetPause(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            bool pause;
            checkType(l, 2, out pause);
            self.SetPause(pause);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetSpeed(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            float speed;
            checkType(l, 2, out speed);
            self.SetSpeed(speed);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetSpeedSmoothly(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            float speed;
            checkType(l, 2, out speed);
            float totalTime;
            checkType(l, 3, out totalTime);
            self.SetSpeedSmoothly(speed, totalTime);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_speed(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.speed);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_speed(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            float speed;
            checkType(l, 2, out speed);
            self.speed = speed;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_direction(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.direction);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_direction(IntPtr l)
    {
        // Starts as a zeroed vector because checkType fills it by ref, and C# requires a ref
        // argument to be assigned before the call.
        Vector3 direction = default(Vector3);
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            checkType(l, 2, ref direction);
            self.direction = direction;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_startPos(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.startPos);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_startPos(IntPtr l)
    {
        // Zeroed before the by-ref checkType fill, for the same reason as direction above.
        Vector3 startPos = default(Vector3);
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            checkType(l, 2, ref startPos);
            self.startPos = startPos;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_lengthToRestar(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.lengthToRestar);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_lengthToRestar(IntPtr l)
    {
        try
        {
            MoveBySpeed self = (MoveBySpeed)checkSelf(l);
            float length;
            checkType(l, 2, out length);
            self.lengthToRestar = length;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Called once per Lua state to build the binding. getTypeTable opens the table, the addMember
    /// calls fill it, and createTypeMetatable closes it with no constructor and MonoBehaviour as
    /// the parent type.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "MoveBySpeed");
        addMember(l, new LuaCSFunction(GetSpeed));
        addMember(l, new LuaCSFunction(SetPause));
        addMember(l, new LuaCSFunction(SetSpeed));
        addMember(l, new LuaCSFunction(SetSpeedSmoothly));
        // Lua code reads obj.speed through get_speed and assigns it through set_speed; the next
        // three lines pair direction, startPos and lengthToRestar the same way.
        addMember(l, "speed", new LuaCSFunction(get_speed), new LuaCSFunction(set_speed), true);
        addMember(l, "direction", new LuaCSFunction(get_direction), new LuaCSFunction(set_direction), true);
        addMember(l, "startPos", new LuaCSFunction(get_startPos), new LuaCSFunction(set_startPos), true);
        addMember(l, "lengthToRestar", new LuaCSFunction(get_lengthToRestar), new LuaCSFunction(set_lengthToRestar), true);
        createTypeMetatable(l, null, typeof(MoveBySpeed), typeof(MonoBehaviour));
    }
}
