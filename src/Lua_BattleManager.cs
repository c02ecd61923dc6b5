/*
 * Exposes the BattleManager singleton to Lua through SLua. Each wrapper reads its arguments from
 * the Lua stack and forwards the call or field access to the object returned by
 * Utils.Singleton<BattleManager>.getInstance(). It then pushes true as a success flag, followed by
 * any result, and returns how many values it pushed: 1 means the flag only, 2 means the flag plus
 * a result. Exceptions are caught and handed to SLua's error helper. Lua code can reach these
 * wrappers only after reg has run against a Lua state, because reg builds the type table and
 * metatable that bind them.
 */
using System;
using LuaInterface;

public class Lua_BattleManager : SLua.LuaObject {
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int constructor(IntPtr l) {
        try {
            BattleManager o = new BattleManager();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,o);
            // Two values are returned: the success flag, then the newly built object.
            return 2;
        }
        catch(Exception e) {
            // Any exception raised while building or pushing ends here. The count returned by
            // SLua's error helper becomes this function's return value, so Lua never receives a
            // partial success result.
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int Init_s(IntPtr l) {
        try {
            Utils.Singleton<BattleManager>.getInstance().Init();
            SLua.LuaObject.pushValue(l,true);
            // Nothing is captured from Init, so only the success flag goes back and the count is
            // 1.
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int ClearAllData_s(IntPtr l) {
        try {
            // ClearAllData follows the same singleton pattern as Init: there are no arguments, and
            // only the flag is returned.
            Utils.Singleton<BattleManager>.getInstance().ClearAllData();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int ClearDataForShuttle_s(IntPtr l) {
        try {
            // ClearDataForShuttle is a separate entry from ClearAllData. Lua must pick whichever
            // of the two it needs; neither wrapper calls the other.
            Utils.Singleton<BattleManager>.getInstance().ClearDataForShuttle();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int SetParent_s(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            UnityEngine.Transform a1;
            // Arguments begin at stack slot 2, and slot 1 is never read because the target is the
            // singleton. The first Transform comes from slot 2 and the second from slot 3, and
            // they reach SetParent in that order.
            SLua.LuaObject.checkType<UnityEngine.Transform>(l,2,out a1);
            UnityEngine.Transform a2;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l,3,out a2);
            // SetParent runs only after both checkType reads have returned. An exception from
            // either read skips the call and goes straight to the catch block.
            self.SetParent(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int GetPlaneParent_s(IntPtr l) {
        try {
            UnityEngine.Transform v=Utils.Singleton<BattleManager>.getInstance().GetPlaneParent();
            SLua.LuaObject.pushValue(l,true);
            // The Transform is pushed after the flag, which makes it the second of the two
            // returned values.
            SLua.LuaObject.pushValue(l,v);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int GetEffectParent_s(IntPtr l) {
        try {
            UnityEngine.Transform v=Utils.Singleton<BattleManager>.getInstance().GetEffectParent();
            SLua.LuaObject.pushValue(l,true);
            // This works the same way as GetPlaneParent_s, but the result comes from
            // GetEffectParent.
            SLua.LuaObject.pushValue(l,v);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int SetBattlePause_s(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            System.Boolean a1;
            // The non-generic checkType overload picks the bool reader from the type of the out
            // parameter. That bool is the only value passed to SetBattlePause.
            SLua.LuaObject.checkType(l,2,out a1);
            self.SetBattlePause(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int GetBattleState_s(IntPtr l) {
        try {
            // The bool from GetBattleState is pushed as the second returned value.
            System.Boolean v=Utils.Singleton<BattleManager>.getInstance().GetBattleState();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,v);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int ClickScreen_s(IntPtr l) {
        try {
            // ClickScreen takes no arguments here, so Lua cannot pass any position or target
            // through this wrapper.
            Utils.Singleton<BattleManager>.getInstance().ClickScreen();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int GetPlaneByID_s(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            System.Int32 a1;
            // The plane ID is read from slot 2 as a 32-bit integer and passed unchanged to
            // GetPlaneByID. Whatever that call returns is pushed second.
            SLua.LuaObject.checkType(l,2,out a1);
            Plane v=self.GetPlaneByID(a1);
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,v);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int SetPlaneState_s(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            System.Int32 a1;
            SLua.LuaObject.checkType(l,2,out a1);
            PlaneState a2;
            // The state is read with checkEnum, the enum-specific reader, rather than checkType.
            // Slot 2 holds the plane ID and slot 3 holds the PlaneState.
            SLua.LuaObject.checkEnum<PlaneState>(l,3,out a2);
            self.SetPlaneState(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int BossDeadEffect_s(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            UnityEngine.GameObject a1;
            // The GameObject comes from slot 2 and the float from slot 3, and BossDeadEffect
            // receives them in that order.
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out a1);
            System.Single a2;
            SLua.LuaObject.checkType(l,3,out a2);
            self.BossDeadEffect(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int IsPointerOverGameObject_s(IntPtr l) {
        try {
            // IsPointerOverGameObject is a static member of BattleManager, so this wrapper, unlike
            // its neighbours, never calls getInstance.
            System.Boolean v=BattleManager.IsPointerOverGameObject();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,v);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_planeSys(IntPtr l) {
        try {
            // The getter and setter pairs start here. Each getter pushes the singleton's current
            // field value after the flag. Each setter reads a replacement from slot 2 and assigns
            // it directly, so C# code reading that field on the same singleton sees the value Lua
            // stored.
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,self.planeSys);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_planeSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            PlaneSys v;
            // The field is assigned only once checkType<PlaneSys> has returned. A failed
            // conversion goes to the catch block and leaves planeSys as it was.
            SLua.LuaObject.checkType<PlaneSys>(l,2,out v);
            self.planeSys=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_subPlaneSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SLua.LuaObject.pushValue(l,true);
            // This pushes the current subPlaneSys reference from the singleton, with no conversion
            // or copy in this wrapper.
            SLua.LuaObject.pushValue(l,self.subPlaneSys);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_subPlaneSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SubPlaneSys v;
            // The same assign-after-read rule applies: subPlaneSys changes only if the conversion
            // of slot 2 completes.
            SLua.LuaObject.checkType<SubPlaneSys>(l,2,out v);
            self.subPlaneSys=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_monsterPlaneSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,self.monsterPlaneSys);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_monsterPlaneSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            MonsterPlaneSys v;
            // Slot 2 must convert to MonsterPlaneSys before monsterPlaneSys is overwritten.
            SLua.LuaObject.checkType<MonsterPlaneSys>(l,2,out v);
            self.monsterPlaneSys=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_bulletSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,self.bulletSys);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_bulletSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            BulletSys v;
            // The singleton's bulletSys is replaced with the converted slot-2 value, following the
            // same pattern as the other setters.
            SLua.LuaObject.checkType<BulletSys>(l,2,out v);
            self.bulletSys=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_mainPlane(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SLua.LuaObject.pushValue(l,true);
            // mainPlane is exposed as a plain field read, returned second after the flag.
            SLua.LuaObject.pushValue(l,self.mainPlane);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_mainPlane(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            MainPlane v;
            // The value read for mainPlane is a MainPlane object rather than a system type, but
            // the read-then-assign steps are identical.
            SLua.LuaObject.checkType<MainPlane>(l,2,out v);
            self.mainPlane=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_guardSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,self.guardSys);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_guardSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            GuardSys v;
            // guardSys is replaced only after checkType<GuardSys> succeeds on slot 2.
            SLua.LuaObject.checkType<GuardSys>(l,2,out v);
            self.guardSys=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_boomEffectSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,self.boomEffectSys);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_boomEffectSys(IntPtr l) {
        try {
            BattleManager self=Utils.Singleton<BattleManager>.getInstance();
            BoomEffectSys v;
            // boomEffectSys is the last property pair, and it follows the same singleton
            // read-then-assign steps.
            SLua.LuaObject.checkType<BoomEffectSys>(l,2,out v);
            self.boomEffectSys=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    static public void reg(IntPtr l) {
        // getTypeTable opens the table named BattleManager, and every addMember call below adds to
        // that open table. createTypeMetatable finishes the type, so it must stay the final call.
        SLua.LuaObject.getTypeTable(l,"BattleManager");
        SLua.LuaObject.addMember(l,Init_s);
        SLua.LuaObject.addMember(l,ClearAllData_s);
        SLua.LuaObject.addMember(l,ClearDataForShuttle_s);
        SLua.LuaObject.addMember(l,SetParent_s);
        SLua.LuaObject.addMember(l,GetPlaneParent_s);
        SLua.LuaObject.addMember(l,GetEffectParent_s);
        SLua.LuaObject.addMember(l,SetBattlePause_s);
        SLua.LuaObject.addMember(l,GetBattleState_s);
        SLua.LuaObject.addMember(l,ClickScreen_s);
        SLua.LuaObject.addMember(l,GetPlaneByID_s);
        SLua.LuaObject.addMember(l,SetPlaneState_s);
        SLua.LuaObject.addMember(l,BossDeadEffect_s);
        SLua.LuaObject.addMember(l,IsPointerOverGameObject_s);
        // The trailing false registers these seven properties as non-instance members. This
        // matches accessors that ignore any receiver and use the singleton; BezierMove's
        // registration passes true instead.
        SLua.LuaObject.addMember(l,"planeSys",get_planeSys,set_planeSys,false);
        SLua.LuaObject.addMember(l,"subPlaneSys",get_subPlaneSys,set_subPlaneSys,false);
        SLua.LuaObject.addMember(l,"monsterPlaneSys",get_monsterPlaneSys,set_monsterPlaneSys,false);
        SLua.LuaObject.addMember(l,"bulletSys",get_bulletSys,set_bulletSys,false);
        SLua.LuaObject.addMember(l,"mainPlane",get_mainPlane,set_mainPlane,false);
        SLua.LuaObject.addMember(l,"guardSys",get_guardSys,set_guardSys,false);
        SLua.LuaObject.addMember(l,"boomEffectSys",get_boomEffectSys,set_boomEffectSys,false);
        // The constructor wrapper is attached here, and Utils.Singleton<BattleManager> is given as
        // the base type alongside typeof(BattleManager).
        SLua.LuaObject.createTypeMetatable(l,constructor, typeof(BattleManager),typeof(Utils.Singleton<BattleManager>));
    }
}
