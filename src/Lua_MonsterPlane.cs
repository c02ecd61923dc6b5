/// <summary>
/// Exposes MonsterPlane to Lua through SLua. Each static function reads the instance and arguments
/// off the Lua stack, calls the MonsterPlane member, pushes a true success flag plus any result,
/// and returns the number of values pushed, with exceptions routed to LuaObject.error. Fields and
/// properties get separate get_ and set_ functions, which reg pairs into named members. In that
/// pairing moveEndCallback is left write-only, and Id and Hp are left read-only. Bezier picks
/// between two overloads at run time by checking the argument types, and reg builds the
/// MonsterPlane type table with Plane linked as its base type.
/// </summary>
public class Lua_MonsterPlane : SLua.LuaObject
{
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int constructor(System.IntPtr l)
    {
        try
        {
            MonsterPlane o;
            o = new MonsterPlane();
            // The object is built with the parameterless constructor and pushed after the success
            // flag, matching the two-value return.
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
    public static int onUpdate(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);

            float p1;
            // The float at index 2, just after the instance, is passed to onUpdate unchanged; only
            // the flag is pushed back.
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
    public static int Dead(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);

            // Dead returns a value, which is pushed after the flag, so the count is 2.
            var ret = self.Dead();
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int BeAttack(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);

            BigNumber p1;
            // BeAttack takes a BigNumber at index 2 read with the generic checkType, then an int
            // and a bool at 3 and 4; a call plane:BeAttack(n, 5, true) passes n, 5 and true in
            // that order.
            SLua.LuaObject.checkType<BigNumber>(l, 2, out p1);
            int p2;
            SLua.LuaObject.checkType(l, 3, out p2);
            bool p3;
            SLua.LuaObject.checkType(l, 4, out p3);
            self.BeAttack(p1, p2, p3);
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int GoAway(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);

            // GoAway takes nothing beyond the instance and returns nothing, so only the flag is
            // pushed.
            self.GoAway();
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int Bezier(System.IntPtr l)
    {
        try
        {
            // argc is the number of values on the stack, including the instance at index 1;
            // matchType checks the values from index 2 on against the listed types, so each branch
            // needs the instance plus a float and a list.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // The Vector3 list overload is tried first; obj:Bezier(0.5, points) takes this branch
            // only when points matches List<Vector3>.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(float), typeof(System.Collections.Generic.List<UnityEngine.Vector3>)))
            {
                MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);

                float p1;
                SLua.LuaObject.checkType(l, 2, out p1);
                System.Collections.Generic.List<UnityEngine.Vector3> p2;
                SLua.LuaObject.checkType<System.Collections.Generic.List<UnityEngine.Vector3>>(l, 3, out p2);
                var ret = self.Bezier(p1, p2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(float), typeof(System.Collections.Generic.List<UnityEngine.Transform>)))
            {
                // Reached when the third value matches a List<Transform> instead; the read, the
                // call and the two pushed values are otherwise the same as in the first branch.
                MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);

                float p1;
                SLua.LuaObject.checkType(l, 2, out p1);
                System.Collections.Generic.List<UnityEngine.Transform> p2;
                SLua.LuaObject.checkType<System.Collections.Generic.List<UnityEngine.Transform>>(l, 3, out p2);
                var ret = self.Bezier(p1, p2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // When neither overload matches, no exception is raised: false and a message string
            // are pushed instead, and the count is still 2.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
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
            int p1;
            // Create is static, so its eleven arguments occupy indices 1 to 11 with no instance in
            // front.
            SLua.LuaObject.checkType(l, 1, out p1);
            int p2;
            SLua.LuaObject.checkType(l, 2, out p2);
            PlaneType p3;
            // The third argument is read as the PlaneType enum through checkEnum rather than
            // checkType.
            SLua.LuaObject.checkEnum<PlaneType>(l, 3, out p3);
            int p4;
            SLua.LuaObject.checkType(l, 4, out p4);
            BigNumber p5;
            SLua.LuaObject.checkType<BigNumber>(l, 5, out p5);
            string p6;
            SLua.LuaObject.checkType(l, 6, out p6);
            bool p7;
            SLua.LuaObject.checkType(l, 7, out p7);
            UnityEngine.Vector2 p8;
            SLua.LuaObject.checkType(l, 8, out p8);
            UnityEngine.GameObject p9;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 9, out p9);
            float p10;
            SLua.LuaObject.checkType(l, 10, out p10);
            float p11;
            SLua.LuaObject.checkType(l, 11, out p11);
            // The eleven values go to Create in the same order they were read from the stack, and
            // the created object is pushed after the flag.
            var ret = MonsterPlane.Create(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_wayId(System.IntPtr l)
    {
        try
        {
            // Field getters push the flag and then the value as it is at call time, so changes
            // made on the C# side show up on the next read.
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.wayId);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_wayId(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            int v;
            SLua.LuaObject.checkType(l, 2, out v);
            // The int from index 2 is written straight to the field; setters push only the flag
            // and return 1.
            self.wayId = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_bGoAway(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.bGoAway);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_bGoAway(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            bool v;
            SLua.LuaObject.checkType(l, 2, out v);
            self.bGoAway = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_mRoutePointData(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.mRoutePointData);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_mRoutePointData(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            MRoutePointData v;
            SLua.LuaObject.checkType<MRoutePointData>(l, 2, out v);
            // The MRoutePointData value read from index 2 is assigned to the field as given.
            self.mRoutePointData = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_moveEndCallback(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            MonsterPlane.MoveEndCallback v;
            // checkDelegate converts the Lua value at index 2 into a MoveEndCallback and returns
            // an op code saying how to apply it.
            int op = SLua.LuaDelegation.checkDelegate(l, 2, out v);
            // Op 0 replaces every handler, 1 adds v to the existing ones and 2 removes it; any
            // other code leaves moveEndCallback untouched but still reports success.
            if (op == 0)
                self.moveEndCallback = v;
            else if (op == 1)
                self.moveEndCallback += v;
            else if (op == 2)
                self.moveEndCallback -= v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_Id(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            // Id is pushed like the other getters but has no setter registered in reg, so Lua can
            // only read it.
            SLua.LuaObject.pushValue(l, self.Id);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_Hp(System.IntPtr l)
    {
        try
        {
            MonsterPlane self = (MonsterPlane)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            // Hp is read-only from Lua in the same way as Id.
            SLua.LuaObject.pushValue(l, self.Hp);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    public static void reg(System.IntPtr l)
    {
        // Every addMember below adds to this MonsterPlane table, so it has to be opened first.
        SLua.LuaObject.getTypeTable(l, "MonsterPlane");

        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(onUpdate));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Dead));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(BeAttack));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(GoAway));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Bezier));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Create_s));
        // Each named member pairs a getter with a setter, and the trailing true registers it as an
        // instance member.
        SLua.LuaObject.addMember(l, "wayId", new LuaInterface.LuaCSFunction(get_wayId), new LuaInterface.LuaCSFunction(set_wayId), true);
        SLua.LuaObject.addMember(l, "bGoAway", new LuaInterface.LuaCSFunction(get_bGoAway), new LuaInterface.LuaCSFunction(set_bGoAway), true);
        SLua.LuaObject.addMember(l, "mRoutePointData", new LuaInterface.LuaCSFunction(get_mRoutePointData), new LuaInterface.LuaCSFunction(set_mRoutePointData), true);
        // A null getter makes moveEndCallback write-only from Lua: handlers can be set, added or
        // removed through set_moveEndCallback but not read back.
        SLua.LuaObject.addMember(l, "moveEndCallback", null, new LuaInterface.LuaCSFunction(set_moveEndCallback), true);
        // Id and Hp get a null setter, so no function is registered here for assigning them from
        // Lua.
        SLua.LuaObject.addMember(l, "Id", new LuaInterface.LuaCSFunction(get_Id), null, true);
        SLua.LuaObject.addMember(l, "Hp", new LuaInterface.LuaCSFunction(get_Hp), null, true);
        // Plane is registered as the base type, linking MonsterPlane objects to Plane's type in
        // Lua, and constructor becomes the creation entry point.
        SLua.LuaObject.createTypeMetatable(l, new LuaInterface.LuaCSFunction(constructor), typeof(MonsterPlane), typeof(Plane));
    }

}
