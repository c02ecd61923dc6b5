/// <summary>
/// Exposes MonsterBullet to Lua through SLua. Each static wrapper takes the Lua state pointer,
/// reads the instance and its arguments from the Lua stack with checkSelf and checkType, and calls
/// the matching MonsterBullet member. It then pushes true plus any result and returns how many
/// values it pushed. Any exception is caught and handed to LuaObject.error, so it does not
/// propagate out of the callback. reg must run against a state to build the MonsterBullet type
/// table, add the wrappers to it, and create the metatable that ties the constructor to Bullet as
/// the base type.
/// </summary>
public class Lua_MonsterBullet : SLua.LuaObject
{
    /// <summary>
    /// The attribute marks the method as a LuaCSFunction callback that native code can invoke; its
    /// only input is the state pointer.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int constructor(System.IntPtr l)
    {
        try
        {
            MonsterBullet o;
            o = new MonsterBullet();
            // The leading true flags success ahead of the new object, and the return of 2 counts
            // both pushed values.
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int Init(System.IntPtr l)
    {
        try
        {
            MonsterBullet self = (MonsterBullet)SLua.LuaObject.checkSelf(l);

            int p1;
            // Index 1 holds the instance, so Init's four arguments sit at indices 2 to 5; a Lua
            // call obj:Init(3, a, b, 1.5) reads 3 into p1 and 1.5 into p4.
            SLua.LuaObject.checkType(l, 2, out p1);
            UnityEngine.Vector2 p2;
            SLua.LuaObject.checkType(l, 3, out p2);
            UnityEngine.Vector2 p3;
            SLua.LuaObject.checkType(l, 4, out p3);
            float p4;
            SLua.LuaObject.checkType(l, 5, out p4);
            self.Init(p1, p2, p3, p4);
            // Init returns nothing, so only the success flag is pushed and the count is 1.
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CanRecovery(System.IntPtr l)
    {
        try
        {
            MonsterBullet self = (MonsterBullet)SLua.LuaObject.checkSelf(l);

            var ret = self.CanRecovery();
            SLua.LuaObject.pushValue(l, true);
            // CanRecovery's result follows the flag, giving two return values.
            SLua.LuaObject.pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int onUpdate(System.IntPtr l)
    {
        try
        {
            MonsterBullet self = (MonsterBullet)SLua.LuaObject.checkSelf(l);

            float p1;
            SLua.LuaObject.checkType(l, 2, out p1);
            self.onUpdate(p1);
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int SetScaleAction(System.IntPtr l)
    {
        try
        {
            MonsterBullet self = (MonsterBullet)SLua.LuaObject.checkSelf(l);

            float p1;
            // The two floats are read from indices 2 and 3 and passed to SetScaleAction in that
            // order.
            SLua.LuaObject.checkType(l, 2, out p1);
            float p2;
            SLua.LuaObject.checkType(l, 3, out p2);
            self.SetScaleAction(p1, p2);
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int Create_s(System.IntPtr l)
    {
        try
        {
            string p1;
            // Create is static, so there is no instance on the stack and its arguments start at
            // index 1: a string, then a GameObject.
            SLua.LuaObject.checkType(l, 1, out p1);
            UnityEngine.GameObject p2;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out p2);
            var ret = MonsterBullet.Create(p1, p2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    public static void reg(System.IntPtr l)
    {
        // The type table opened here receives every addMember call below, so it has to be opened
        // before them.
        SLua.LuaObject.getTypeTable(l, "MonsterBullet");

        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Init));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(CanRecovery));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(onUpdate));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(SetScaleAction));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Create_s));
        // Bullet is passed as the base type, linking MonsterBullet to it in Lua, and constructor
        // becomes the function used to create new instances.
        SLua.LuaObject.createTypeMetatable(l, new LuaInterface.LuaCSFunction(constructor), typeof(MonsterBullet), typeof(Bullet));
    }
}
