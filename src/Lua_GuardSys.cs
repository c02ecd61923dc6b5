/*
 * Exposes the GuardSys class to Lua through SLua so that scripts can create guard objects, call
 * their methods and read or write five of their fields. Every wrapper uses the same calling
 * convention. It reads arguments from the Lua stack and calls into GuardSys. It then pushes true
 * as a success flag, followed by any results, and returns how many values it pushed. If any
 * exception is thrown, it is turned into a Lua error through error(l, e). reg must run while the
 * Lua state is being set up, before any script uses GuardSys; it builds the type table that maps
 * each Lua name to its wrapper here.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;

public class Lua_GuardSys : LuaObject
{
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // The constructor reads no arguments from Lua. It returns two values to the script:
            // the success flag and the new GuardSys instance.
            GuardSys guardSys = new GuardSys();
            // The leading true is the success flag that every wrapper pushes first. The returned
            // count therefore always includes it, so a method with one result returns 2.
            pushValue(l, true);
            pushValue(l, guardSys);
            return 2;
        }
        catch (Exception e)
        {
            // Any exception, including a failed argument type check, ends here. It is reported
            // back to Lua as an error instead of escaping into native code.
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int RaySphere(IntPtr l)
    {
        try
        {
            // checkSelf takes the receiver from stack index 1, which is the object a Lua colon
            // call such as guard:RaySphere(p, d) supplies. Method arguments therefore start at
            // index 2.
            GuardSys self = (GuardSys)checkSelf(l);
            // The struct is default-initialised because checkType fills it through a ref
            // parameter, and C# requires a ref argument to be definitely assigned first.
            Vector2 linePos = default(Vector2);
            checkType(l, 2, ref linePos);
            Vector2 direction = default(Vector2);
            checkType(l, 3, ref direction);
            // The wrapper copies the Vector2 result back to Lua unchanged. Any geometry is
            // computed inside GuardSys.RaySphere, not here.
            Vector2 result = self.RaySphere(linePos, direction);
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int BeAttack(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            int hurt;
            // Unlike the struct arguments above, scalar arguments are read through out, so they
            // need no prior initialisation.
            checkType(l, 2, out hurt);
            self.BeAttack(hurt);
            pushValue(l, true);
            // BeAttack produces no value. Only the success flag is returned, so the Lua call
            // yields just true.
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int ClearData(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            self.ClearData();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int Init(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            Transform guard;
            // Traced for guard:Init(t, pos, 2.5, 100): index 2 holds the Transform t, index 3 the
            // Vector2 pos, index 4 the radius 2.5 and index 5 the total hp 100. Arguments are
            // matched by position only, so reordering them on the Lua side silently misassigns
            // them or fails the type check.
            checkType<Transform>(l, 2, out guard);
            Vector2 pos = default(Vector2);
            checkType(l, 3, ref pos);
            float guardRadius;
            checkType(l, 4, out guardRadius);
            int totalHp;
            checkType(l, 5, out totalHp);
            self.Init(guard, pos, guardRadius, totalHp);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetCirclePos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            // This returns a Vector3, while GetGuardOriginPos and the originPos field use Vector2.
            // Lua code receives different vector types from these calls.
            Vector3 result = self.GetCirclePos();
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetAdditionHp(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            float result = self.GetAdditionHp();
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int AdditionGuardHp(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            float hp;
            // hp is read as a float here, whereas Init and BeAttack take integer hp values.
            checkType(l, 2, out hp);
            bool isBuff;
            checkType(l, 3, out isBuff);
            self.AdditionGuardHp(hp, isBuff);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int RenewHp(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            // Like ClearData, this is a zero-argument call whose only visible return to Lua is the
            // success flag.
            self.RenewHp();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetGuardOriginPos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            Vector2 result = self.GetGuardOriginPos();
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetCurrentHp(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            int result = self.GetCurrentHp();
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetTotalHp(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            int result = self.GetTotalHp();
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_originPos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            pushValue(l, true);
            // Field getters read the GuardSys field directly instead of calling a method. Lua sees
            // exactly what is stored in that field.
            pushValue(l, self.originPos);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_originPos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            Vector2 value = default(Vector2);
            checkType(l, 2, ref value);
            // The setter only assigns the field. The wrapper recomputes no other GuardSys state,
            // so fields that depend on this one are not refreshed by this call.
            self.originPos = value;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_guard(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.guard);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_guard(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            Transform value;
            // A Lua value that is not a Transform makes checkType throw. The catch below then
            // reports that as a Lua error.
            checkType<Transform>(l, 2, out value);
            self.guard = value;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_guardRadius(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.guardRadius);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_guardRadius(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            float value;
            checkType(l, 2, out value);
            self.guardRadius = value;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_originLocalPos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.originLocalPos);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_originLocalPos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            Vector2 value = default(Vector2);
            checkType(l, 2, ref value);
            self.originLocalPos = value;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_guardCirclePos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.guardCirclePos);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_guardCirclePos(IntPtr l)
    {
        try
        {
            GuardSys self = (GuardSys)checkSelf(l);
            Vector3 value = default(Vector3);
            checkType(l, 2, ref value);
            // guardCirclePos is stored as a Vector3, so the Lua value must convert to a Vector3
            // rather than the Vector2 used by originPos.
            self.guardCirclePos = value;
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
        // getTypeTable opens the table that the following addMember calls fill. It must come
        // first, and createTypeMetatable must come last.
        getTypeTable(l, "GuardSys");
        addMember(l, RaySphere);
        addMember(l, BeAttack);
        addMember(l, ClearData);
        addMember(l, Init);
        addMember(l, GetCirclePos);
        addMember(l, GetAdditionHp);
        addMember(l, AdditionGuardHp);
        addMember(l, RenewHp);
        addMember(l, GetGuardOriginPos);
        addMember(l, GetCurrentHp);
        addMember(l, GetTotalHp);
        // Each getter and setter pair exposes a field as a Lua property, so scripts can read or
        // assign guard.originPos directly instead of calling a function.
        addMember(l, "originPos", get_originPos, set_originPos, true);
        addMember(l, "guard", get_guard, set_guard, true);
        addMember(l, "guardRadius", get_guardRadius, set_guardRadius, true);
        addMember(l, "originLocalPos", get_originLocalPos, set_originLocalPos, true);
        addMember(l, "guardCirclePos", get_guardCirclePos, set_guardCirclePos, true);
        // This finishes the registration: it binds the constructor and ties the Lua table to
        // typeof(GuardSys), so later instances resolve their members through it.
        createTypeMetatable(l, constructor, typeof(GuardSys));
    }
}
