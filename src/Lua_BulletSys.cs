/*
 * Exposes a BulletSys object to Lua through SLua so Lua scripts can create one, build named bullet
 * pools, take bullets of several kinds out of them, recycle them and drive the per-frame Update.
 * Each wrapper reads the receiver with checkSelf, pulls the remaining arguments by stack position,
 * calls the matching BulletSys method and pushes true ahead of any result. The integer returned is
 * how many values were pushed. Exceptions are caught and passed to the error helper so they do not
 * escape a native callback. reg must run once against the Lua state to publish these functions
 * under the type name before Lua can use them.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
public class Lua_BulletSys : LuaObject
{
    /// <summary>
    /// Builds a new BulletSys with no arguments; the true pushed first is the success flag that
    /// precedes every result from this binding, and the object follows it, hence the return of 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            BulletSys bulletSys = new BulletSys();
            pushValue(l, true);
            pushValue(l, bulletSys);
            return 2;
        }
        catch (Exception e)
        {
            // Any exception thrown by construction or argument checks ends up here, and its return
            // value is used directly as the count of values handed back to Lua.
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearData(IntPtr l)
    {
        try
        {
            // Stack slot 1 holds the receiver of a colon call, so explicit arguments start at slot
            // 2.
            BulletSys self = (BulletSys)checkSelf(l);
            self.ClearData();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddBulletPool(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string key;
            // Arguments are read strictly by position. For example, bs:AddBulletPool("k", "t",
            // prefab, parent, 10, true) puts "k" at slot 2 and true at slot 7; reordering these
            // reads would change which value each parameter receives.
            checkType(l, 2, out key);
            string bulletType;
            checkType(l, 3, out bulletType);
            GameObject obj;
            checkType(l, 4, out obj);
            Transform parent;
            checkType(l, 5, out parent);
            int count;
            checkType(l, 6, out count);
            bool bCreatePerFrame;
            checkType(l, 7, out bCreatePerFrame);
            // Only the success flag is returned for this call, so Lua learns nothing about the
            // pool beyond the absence of an error.
            self.AddBulletPool(key, bulletType, obj, parent, count, bCreatePerFrame);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnBulletObject(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            // The string in slot 2 selects which pool to draw from; whatever BulletSys returns,
            // including null, is pushed as the second value.
            Bullet bullet = self.GetAnBulletObject(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnFollowBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            // The typed getters below share one shape and differ only in the BulletSys method
            // called and the static type pushed, so Lua receives the specific bullet class rather
            // than the base Bullet.
            FollowBullet bullet = self.GetAnFollowBullet(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnLineBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            LineBullet bullet = self.GetAnLineBullet(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnMainPlaneBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            MainPlaneBullet bullet = self.GetAnMainPlaneBullet(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnMonsterBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            MonsterBullet bullet = self.GetAnMonsterBullet(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnRangeBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            RangeBullet bullet = self.GetAnRangeBullet(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnSkillStageBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            SkillStageBullet bullet = self.GetAnSkillStageBullet(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnSkillTerranMainPlaneBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string objName;
            checkType(l, 2, out objName);
            SkillTerranMainPlaneBullet bullet = self.GetAnSkillTerranMainPlaneBullet(objName);
            pushValue(l, true);
            pushValue(l, bullet);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            Bullet bullet;
            // The argument must convert to Bullet, so the objects returned by the getters above
            // can be passed back in here.
            checkType(l, 2, out bullet);
            self.AddBullet(bullet);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsBulletPoolCreated(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string poolName;
            checkType(l, 2, out poolName);
            // The boolean result follows the success flag, so Lua gets two values: true, then
            // whether the named pool exists.
            bool created = self.IsBulletPoolCreated(poolName);
            pushValue(l, true);
            pushValue(l, created);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecycleBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            Bullet bullet;
            checkType(l, 2, out bullet);
            // Hands a Bullet object back to BulletSys; compare RecycleBulletByObj, which
            // identifies the bullet by pool name and GameObject instead.
            self.RecycleBullet(bullet);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecycleBulletByObj(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string bulletName;
            checkType(l, 2, out bulletName);
            GameObject obj;
            checkType(l, 3, out obj);
            // The pool name comes from slot 2 and the GameObject from slot 3, in that order.
            self.RecycleBulletByObj(bulletName, obj);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecycleAllObj(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string bulletName;
            checkType(l, 2, out bulletName);
            // Only a name is read; what gets recycled under it is decided entirely by BulletSys.
            self.RecycleAllObj(bulletName);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearBullet(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            string bulletName;
            checkType(l, 2, out bulletName);
            // Passes just the name through to BulletSys.ClearBullet, which is separate from the
            // no-argument ClearData wrapper.
            self.ClearBullet(bulletName);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Update(IntPtr l)
    {
        try
        {
            BulletSys self = (BulletSys)checkSelf(l);
            float deltaTime;
            // The frame's time step is supplied by the Lua caller, so the bullets advance only as
            // often as Lua calls this.
            checkType(l, 2, out deltaTime);
            self.Update(deltaTime);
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
        // Opens the table for the type name "BulletSys"; the addMember calls that follow add
        // entries to it, so this call has to come first.
        getTypeTable(l, "BulletSys");
        addMember(l, ClearData);
        addMember(l, AddBulletPool);
        addMember(l, GetAnBulletObject);
        addMember(l, GetAnFollowBullet);
        addMember(l, GetAnLineBullet);
        addMember(l, GetAnMainPlaneBullet);
        addMember(l, GetAnMonsterBullet);
        addMember(l, GetAnRangeBullet);
        addMember(l, GetAnSkillStageBullet);
        addMember(l, GetAnSkillTerranMainPlaneBullet);
        addMember(l, AddBullet);
        addMember(l, IsBulletPoolCreated);
        addMember(l, RecycleBullet);
        addMember(l, RecycleBulletByObj);
        addMember(l, RecycleAllObj);
        addMember(l, ClearBullet);
        addMember(l, Update);
        // Runs after every member is added, closing the type table and linking it to the
        // constructor wrapper and to typeof(BulletSys) so calls from Lua reach these static
        // functions.
        createTypeMetatable(l, constructor, typeof(BulletSys));
    }
}
