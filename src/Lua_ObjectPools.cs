/*
 * Binds ObjectPools to Lua through SLua. The constructor makes an object with new. Every _s
 * function instead fetches the pool from Utils.Singleton<ObjectPools>.getInstance(), so pools
 * filled through InitObj_s are the ones GetObj_s, RecycleObj_s, RecycleAllObj_s, DeleteObj_s and
 * ClearData_s later work on. Each function reads its pool name and other arguments from slot 2
 * upward, pushes true plus any result, and passes exceptions to error.
 */
using System;
using LuaInterface;
using UnityEngine;

public class Lua_ObjectPools : SLua.LuaObject
{
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            ObjectPools pools = new ObjectPools();
            pushValue(l, true);
            pushValue(l, pools);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int InitObj_s(IntPtr l)
    {
        try
        {
            ObjectPools pools = Utils.Singleton<ObjectPools>.getInstance();
            string name;
            checkType(l, 2, out name);
            GameObject prefab;
            checkType(l, 3, out prefab);
            Transform parent;
            checkType(l, 4, out parent);
            int number;
            checkType(l, 5, out number);
            pools.InitObj(name, prefab, parent, number);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetObj_s(IntPtr l)
    {
        try
        {
            ObjectPools pools = Utils.Singleton<ObjectPools>.getInstance();
            string name;
            checkType(l, 2, out name);
            GameObject obj = pools.GetObj(name);
            pushValue(l, true);
            pushValue(l, obj);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecycleObj_s(IntPtr l)
    {
        try
        {
            ObjectPools pools = Utils.Singleton<ObjectPools>.getInstance();
            string name;
            checkType(l, 2, out name);
            GameObject obj;
            checkType(l, 3, out obj);
            pools.RecycleObj(name, obj);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecycleAllObj_s(IntPtr l)
    {
        try
        {
            ObjectPools pools = Utils.Singleton<ObjectPools>.getInstance();
            string name;
            checkType(l, 2, out name);
            pools.RecycleAllObj(name);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearData_s(IntPtr l)
    {
        try
        {
            Utils.Singleton<ObjectPools>.getInstance().ClearData();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int DeleteObj_s(IntPtr l)
    {
        try
        {
            ObjectPools pools = Utils.Singleton<ObjectPools>.getInstance();
            string name;
            checkType(l, 2, out name);
            pools.DeleteObj(name);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// This registration passes a constructor, so Lua can create ObjectPools directly, and it names
    /// Utils.Singleton&lt;ObjectPools&gt; as the parent type.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "ObjectPools");
        addMember(l, new LuaCSFunction(InitObj_s));
        addMember(l, new LuaCSFunction(GetObj_s));
        addMember(l, new LuaCSFunction(RecycleObj_s));
        addMember(l, new LuaCSFunction(RecycleAllObj_s));
        addMember(l, new LuaCSFunction(ClearData_s));
        addMember(l, new LuaCSFunction(DeleteObj_s));
        createTypeMetatable(l, new LuaCSFunction(constructor), typeof(ObjectPools), typeof(Utils.Singleton<ObjectPools>));
    }
}
