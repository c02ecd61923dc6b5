/*
 * Exposes `Plane` objects to Lua through the SLua binding layer. `reg` opens a type table named
 * `Plane`, attaches each wrapper below either as a method or as a getter/setter pair, and then
 * builds the metatable with `constructor` as its factory. Every wrapper keeps one protocol: it
 * reads self and any arguments from the Lua stack, calls the matching `Plane` member, pushes
 * `true` followed by any results, and returns how many values it pushed. Any exception goes
 * through `LuaObject.error`, whose return value becomes the result count instead. The wrappers
 * hold no state of their own; all state lives on the `Plane` instance fetched by `checkSelf`.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static callbacks and registration code, and it uses the stack helpers inherited from
/// `SLua.LuaObject`. The shown code never creates an instance of this class.
/// </summary>
public class Lua_Plane : SLua.LuaObject
{
	/// <summary>
	/// The attribute ties the method to the `LuaCSFunction` delegate type, the signature every
	/// wrapper here shares: it takes the Lua state pointer and returns the number of values it left
	/// for Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int constructor(IntPtr l)
	{
		int result;
		try
		{
			// Nothing is read from the stack, so any arguments Lua passes to the constructor have
			// no effect on the new `Plane`.
			Plane o = new Plane();
			// `true` is the success flag. Every count in this class includes it, so 2 here means
			// the flag plus the new object.
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, (object)o);
			result = 2;
		}
		catch (Exception e)
		{
			// On any exception, including a failed cast or argument check, the count is whatever
			// `error` returns, not the success count set in the try block.
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetRect(IntPtr l)
	{
		int result;
		try
		{
			// `checkSelf` supplies the value at the self position. A direct cast to `Plane` throws
			// if that value is some other type, and the throw lands in the catch below.
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			UnityEngine.Rect rect = self.GetRect();
			SLua.LuaObject.pushValue(l, true);
			// `Rect` is a struct, so the cast boxes it to choose the object overload of
			// `pushValue`.
			SLua.LuaObject.pushValue(l, (object)rect);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetRealRadius(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float realRadius = self.GetRealRadius();
			SLua.LuaObject.pushValue(l, true);
			// The float goes through a typed overload, so no cast is needed, unlike the struct in
			// `GetRect`.
			SLua.LuaObject.pushValue(l, realRadius);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetHurt(IntPtr l)
	{
		int result;
		try
		{
			// `lua_gettop` gives the number of values on the stack, self included, and that count
			// alone picks the overload. For example, `p:GetHurt()` gives 1, and `p:GetHurt(other,
			// t, x, y)` gives 5.
			int num = LuaDLL.lua_gettop(l);
			if (num == 1)
			{
				// One-value form: only self is present, and `Plane.GetHurt()` is called with no
				// arguments.
				Plane self = (Plane)SLua.LuaObject.checkSelf(l);
				BigNumber hurt = self.GetHurt();
				SLua.LuaObject.pushValue(l, true);
				SLua.LuaObject.pushValue(l, (object)hurt);
				result = 2;
			}
			else if (num == 5)
			{
				// Five-value form: only indices 2 and 3 are read. `isHurt` and `isCrit` are output
				// parameters, so the values at indices 4 and 5 only make up the count of five and
				// are never converted.
				Plane self = (Plane)SLua.LuaObject.checkSelf(l);
				Plane otherPlane;
				SLua.LuaObject.checkType<Plane>(l, 2, out otherPlane);
				PlaneType otherType;
				// `checkEnum` turns the Lua value at index 3 into a `PlaneType`; a value that
				// cannot be converted throws into the catch.
				SLua.LuaObject.checkEnum<PlaneType>(l, 3, out otherType);
				bool isHurt;
				bool isCrit;
				// A single call fills the damage value and both flags, so all three come from the
				// same calculation.
				BigNumber hurt2 = self.GetHurt(otherPlane, otherType, out isHurt, out isCrit);
				SLua.LuaObject.pushValue(l, true);
				SLua.LuaObject.pushValue(l, (object)hurt2);
				SLua.LuaObject.pushValue(l, isHurt);
				SLua.LuaObject.pushValue(l, isCrit);
				// Four values reach Lua in this order: success flag, damage, `isHurt`, `isCrit`.
				result = 4;
			}
			else
			{
				// Any other count, such as 3 for self, plane and type without the two extra
				// values, does not throw. Lua instead gets `false` and a message string, so the
				// failure is reported through the flag.
				SLua.LuaObject.pushValue(l, false);
				LuaDLL.lua_pushstring(l, "No matched override function to call");
				result = 2;
			}
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int Dead(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			// The bool result is pushed as a Lua boolean after the success flag.
			bool b = self.Dead();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, b);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int BeAttack(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			BigNumber damage;
			// Arguments are read by fixed position: damage at 2, firer id at 3, crit flag at 4.
			// This order matches the parameter order of `BeAttack`.
			SLua.LuaObject.checkType<BigNumber>(l, 2, out damage);
			int firerId;
			SLua.LuaObject.checkType(l, 3, out firerId);
			bool isCrit;
			SLua.LuaObject.checkType(l, 4, out isCrit);
			self.BeAttack(damage, firerId, isCrit);
			SLua.LuaObject.pushValue(l, true);
			// Only the flag is counted, because `BeAttack` returns nothing.
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int onUpdate(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float passedTime;
			// `passedTime` at index 2 is passed straight to `onUpdate` with no clamping, so zero
			// or negative values reach `Plane` unchanged.
			SLua.LuaObject.checkType(l, 2, out passedTime);
			self.onUpdate(passedTime);
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int IsBoss(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			// The count of 2 returns the flag and the bool, so Lua must take the second value to
			// read the boss check.
			bool b = self.IsBoss();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, b);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetBuffValue(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			BuffType buffType;
			// The buff kind arrives as an enum value at index 2. A value that does not convert to
			// `BuffType` throws into the catch before `GetBuffValue` runs.
			SLua.LuaObject.checkEnum<BuffType>(l, 2, out buffType);
			float buffValue = self.GetBuffValue(buffType);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, buffValue);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int AddBuff(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			Buff buff;
			// The `Buff` object at index 2 is passed on as is to `AddBuff`; its content is not
			// checked here.
			SLua.LuaObject.checkType<Buff>(l, 2, out buff);
			self.AddBuff(buff);
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_patrolRadius(IntPtr l)
	{
		int result;
		try
		{
			// Property getters below share this pattern: self at index 1, then the flag and the
			// current field value, for a count of 2.
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.patrolRadius);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_patrolRadius(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float patrolRadius;
			// Property setters read the new value from index 2, because index 1 holds self. They
			// return a count of 1, the flag only.
			SLua.LuaObject.checkType(l, 2, out patrolRadius);
			self.patrolRadius = patrolRadius;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_planeSize(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.planeSize);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_planeSize(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 planeSize;
			// A `Vector2` is converted from the Lua value at index 2; a value of another kind
			// throws into the catch and leaves `planeSize` unchanged.
			SLua.LuaObject.checkType(l, 2, out planeSize);
			self.planeSize = planeSize;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_planeState(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// The enum is pushed as its integer value through `pushEnum`, so Lua sees the number
			// behind the `PlaneState` value, not a name.
			SLua.LuaObject.pushEnum(l, (int)self.planeState);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_planeState(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			PlaneState planeState;
			// This is the reverse of the getter: the Lua value is converted back to `PlaneState`
			// before it is assigned.
			SLua.LuaObject.checkEnum<PlaneState>(l, 2, out planeState);
			self.planeState = planeState;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_scale(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.scale);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_scale(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float scale;
			// `scale` is stored as given, with no range check in this wrapper.
			SLua.LuaObject.checkType(l, 2, out scale);
			self.scale = scale;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_StartPlaneTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.StartPlaneTime);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_StartPlaneTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float startPlaneTime;
			// Stored as a float with no check, like the other time fields below.
			SLua.LuaObject.checkType(l, 2, out startPlaneTime);
			self.StartPlaneTime = startPlaneTime;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_PointIndex(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// `PointIndex` is an int on the C# side and is pushed as such.
			SLua.LuaObject.pushValue(l, self.PointIndex);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_PointIndex(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			int pointIndex;
			// The value must convert to an int, and no bounds are checked before it is assigned.
			SLua.LuaObject.checkType(l, 2, out pointIndex);
			self.PointIndex = pointIndex;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_moveDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.moveDir);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_moveDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 moveDir;
			// The direction is taken as a `Vector2` and is not normalised before it is stored.
			SLua.LuaObject.checkType(l, 2, out moveDir);
			self.moveDir = moveDir;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_preDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.preDir);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_preDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			UnityEngine.Quaternion preDir;
			// `preDir` and `nextDir` are Quaternions; each setter replaces the whole rotation
			// value.
			SLua.LuaObject.checkType(l, 2, out preDir);
			self.preDir = preDir;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_nextDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.nextDir);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_nextDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			UnityEngine.Quaternion nextDir;
			SLua.LuaObject.checkType(l, 2, out nextDir);
			self.nextDir = nextDir;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_hasPreDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// Pushed as a Lua boolean; the setter below reads a bool from index 2.
			SLua.LuaObject.pushValue(l, self.hasPreDir);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_hasPreDir(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			bool hasPreDir;
			// Only the flag is assigned here; `preDir` is left as it is, so a script that changes
			// both must call both setters.
			SLua.LuaObject.checkType(l, 2, out hasPreDir);
			self.hasPreDir = hasPreDir;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_countRotateTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.countRotateTime);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_countRotateTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float countRotateTime;
			// Rotation timing values are plain floats that Lua can read and overwrite directly.
			SLua.LuaObject.checkType(l, 2, out countRotateTime);
			self.countRotateTime = countRotateTime;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_usedRotateTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.usedRotateTime);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_usedRotateTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float usedRotateTime;
			// Assigned as is; no link to `countRotateTime` is enforced in this wrapper.
			SLua.LuaObject.checkType(l, 2, out usedRotateTime);
			self.usedRotateTime = usedRotateTime;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_LiveTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.LiveTime);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_LiveTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float liveTime;
			// `LiveTime` is overwritten as given, with no check against `StartPlaneTime` or any
			// other field.
			SLua.LuaObject.checkType(l, 2, out liveTime);
			self.LiveTime = liveTime;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isComplete(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.isComplete);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isComplete(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			bool isComplete;
			// The completion flag is set directly, without running any other `Plane` logic.
			SLua.LuaObject.checkType(l, 2, out isComplete);
			self.isComplete = isComplete;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_CurIndex(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.CurIndex);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_CurIndex(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			int curIndex;
			// `CurIndex`, `CurGroup` and `LoopIndex` are independent int fields; setting one does
			// not update the others.
			SLua.LuaObject.checkType(l, 2, out curIndex);
			self.CurIndex = curIndex;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_CurGroup(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.CurGroup);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_CurGroup(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			int curGroup;
			SLua.LuaObject.checkType(l, 2, out curGroup);
			self.CurGroup = curGroup;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_LoopIndex(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.LoopIndex);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_LoopIndex(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			int loopIndex;
			// As with the other index setters, any int that converts is accepted.
			SLua.LuaObject.checkType(l, 2, out loopIndex);
			self.LoopIndex = loopIndex;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_transList(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// The dictionary is cast to object to choose the object overload of `pushValue`.
			SLua.LuaObject.pushValue(l, (object)self.transList);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_transList(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<UnityEngine.Vector3>> transList;
			// The generic type must match exactly: a `Dictionary` of int keys and `Vector3` lists.
			// Assignment replaces the whole field reference rather than merging entries.
			SLua.LuaObject.checkType<System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<UnityEngine.Vector3>>>(l, 2, out transList);
			self.transList = transList;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_CacheTrList(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// Same object-overload push as `transList`, here for the `Vector3` list.
			SLua.LuaObject.pushValue(l, (object)self.CacheTrList);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_CacheTrList(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<UnityEngine.Vector3> cacheTrList;
			// The field is swapped for the list read from index 2; the old list is not cleared or
			// changed.
			SLua.LuaObject.checkType<System.Collections.Generic.List<UnityEngine.Vector3>>(l, 2, out cacheTrList);
			self.CacheTrList = cacheTrList;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isLastPoint(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.isLastPoint);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isLastPoint(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			bool isLastPoint;
			// Another plain bool field, read from index 2 and stored directly.
			SLua.LuaObject.checkType(l, 2, out isLastPoint);
			self.isLastPoint = isLastPoint;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_myBezier(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// The `MyBezier` list is cast to object, as the other collections are.
			SLua.LuaObject.pushValue(l, (object)self.myBezier);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_myBezier(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<MyBezier> myBezier;
			// The incoming value must convert to a `List` of `MyBezier`, or the assignment is
			// skipped and the exception goes to the catch.
			SLua.LuaObject.checkType<System.Collections.Generic.List<MyBezier>>(l, 2, out myBezier);
			self.myBezier = myBezier;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_DireFlyTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.DireFlyTime);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_DireFlyTime(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			float direFlyTime;
			// `DireFlyTime` is a float stored without a range check.
			SLua.LuaObject.checkType(l, 2, out direFlyTime);
			self.DireFlyTime = direFlyTime;
			SLua.LuaObject.pushValue(l, true);
			result = 1;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_PlaneId(IntPtr l)
	{
		int result;
		try
		{
			// Read-only from Lua: this getter has no setter wrapper, and `reg` registers it with a
			// null setter.
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.PlaneId);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_planeType(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// `planeType` is pushed as an enum integer, as `planeState` is, but it has no setter
			// here.
			SLua.LuaObject.pushEnum(l, (int)self.planeType);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_PlaneObj(IntPtr l)
	{
		int result;
		try
		{
			Plane self = (Plane)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			// The cast to `UnityEngine.Object` chooses the Unity-object overload of `pushValue`
			// instead of the plain object one.
			SLua.LuaObject.pushValue(l, (UnityEngine.Object)self.PlaneObj);
			result = 2;
		}
		catch (Exception e)
		{
			result = SLua.LuaObject.error(l, e);
		}
		return result;
	}

	/// <summary>
	/// Registration order matters: `getTypeTable` opens the Plane table, the `addMember` calls fill
	/// it, and `createTypeMetatable` finishes it. Any new member must be added between them.
	/// </summary>
	public static void reg(IntPtr l)
	{
		SLua.LuaObject.getTypeTable(l, "Plane");
		// Methods are added by delegate alone, while properties below pass their Lua-visible name
		// as a string.
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.GetRect));
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.GetRealRadius));
		// `GetHurt` is registered once; its two forms are told apart inside the wrapper by stack
		// count, not by separate entries.
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.GetHurt));
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.Dead));
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.BeAttack));
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.onUpdate));
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.IsBoss));
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.GetBuffValue));
		SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Lua_Plane.AddBuff));
		// Property form: Lua name, getter, setter, then the trailing `true` flag that every
		// property here passes.
		SLua.LuaObject.addMember(l, "patrolRadius", new LuaInterface.LuaCSFunction(Lua_Plane.get_patrolRadius), new LuaInterface.LuaCSFunction(Lua_Plane.set_patrolRadius), true);
		SLua.LuaObject.addMember(l, "planeSize", new LuaInterface.LuaCSFunction(Lua_Plane.get_planeSize), new LuaInterface.LuaCSFunction(Lua_Plane.set_planeSize), true);
		// The enum property uses the `pushEnum` and `checkEnum` wrappers, so Lua reads and writes
		// it as a number.
		SLua.LuaObject.addMember(l, "planeState", new LuaInterface.LuaCSFunction(Lua_Plane.get_planeState), new LuaInterface.LuaCSFunction(Lua_Plane.set_planeState), true);
		SLua.LuaObject.addMember(l, "scale", new LuaInterface.LuaCSFunction(Lua_Plane.get_scale), new LuaInterface.LuaCSFunction(Lua_Plane.set_scale), true);
		SLua.LuaObject.addMember(l, "StartPlaneTime", new LuaInterface.LuaCSFunction(Lua_Plane.get_StartPlaneTime), new LuaInterface.LuaCSFunction(Lua_Plane.set_StartPlaneTime), true);
		SLua.LuaObject.addMember(l, "PointIndex", new LuaInterface.LuaCSFunction(Lua_Plane.get_PointIndex), new LuaInterface.LuaCSFunction(Lua_Plane.set_PointIndex), true);
		SLua.LuaObject.addMember(l, "moveDir", new LuaInterface.LuaCSFunction(Lua_Plane.get_moveDir), new LuaInterface.LuaCSFunction(Lua_Plane.set_moveDir), true);
		SLua.LuaObject.addMember(l, "preDir", new LuaInterface.LuaCSFunction(Lua_Plane.get_preDir), new LuaInterface.LuaCSFunction(Lua_Plane.set_preDir), true);
		SLua.LuaObject.addMember(l, "nextDir", new LuaInterface.LuaCSFunction(Lua_Plane.get_nextDir), new LuaInterface.LuaCSFunction(Lua_Plane.set_nextDir), true);
		SLua.LuaObject.addMember(l, "hasPreDir", new LuaInterface.LuaCSFunction(Lua_Plane.get_hasPreDir), new LuaInterface.LuaCSFunction(Lua_Plane.set_hasPreDir), true);
		SLua.LuaObject.addMember(l, "countRotateTime", new LuaInterface.LuaCSFunction(Lua_Plane.get_countRotateTime), new LuaInterface.LuaCSFunction(Lua_Plane.set_countRotateTime), true);
		SLua.LuaObject.addMember(l, "usedRotateTime", new LuaInterface.LuaCSFunction(Lua_Plane.get_usedRotateTime), new LuaInterface.LuaCSFunction(Lua_Plane.set_usedRotateTime), true);
		SLua.LuaObject.addMember(l, "LiveTime", new LuaInterface.LuaCSFunction(Lua_Plane.get_LiveTime), new LuaInterface.LuaCSFunction(Lua_Plane.set_LiveTime), true);
		SLua.LuaObject.addMember(l, "isComplete", new LuaInterface.LuaCSFunction(Lua_Plane.get_isComplete), new LuaInterface.LuaCSFunction(Lua_Plane.set_isComplete), true);
		SLua.LuaObject.addMember(l, "CurIndex", new LuaInterface.LuaCSFunction(Lua_Plane.get_CurIndex), new LuaInterface.LuaCSFunction(Lua_Plane.set_CurIndex), true);
		SLua.LuaObject.addMember(l, "CurGroup", new LuaInterface.LuaCSFunction(Lua_Plane.get_CurGroup), new LuaInterface.LuaCSFunction(Lua_Plane.set_CurGroup), true);
		SLua.LuaObject.addMember(l, "LoopIndex", new LuaInterface.LuaCSFunction(Lua_Plane.get_LoopIndex), new LuaInterface.LuaCSFunction(Lua_Plane.set_LoopIndex), true);
		// Collection properties are registered like the scalar ones; only their wrappers differ in
		// the generic type they check.
		SLua.LuaObject.addMember(l, "transList", new LuaInterface.LuaCSFunction(Lua_Plane.get_transList), new LuaInterface.LuaCSFunction(Lua_Plane.set_transList), true);
		SLua.LuaObject.addMember(l, "CacheTrList", new LuaInterface.LuaCSFunction(Lua_Plane.get_CacheTrList), new LuaInterface.LuaCSFunction(Lua_Plane.set_CacheTrList), true);
		SLua.LuaObject.addMember(l, "isLastPoint", new LuaInterface.LuaCSFunction(Lua_Plane.get_isLastPoint), new LuaInterface.LuaCSFunction(Lua_Plane.set_isLastPoint), true);
		SLua.LuaObject.addMember(l, "myBezier", new LuaInterface.LuaCSFunction(Lua_Plane.get_myBezier), new LuaInterface.LuaCSFunction(Lua_Plane.set_myBezier), true);
		SLua.LuaObject.addMember(l, "DireFlyTime", new LuaInterface.LuaCSFunction(Lua_Plane.get_DireFlyTime), new LuaInterface.LuaCSFunction(Lua_Plane.set_DireFlyTime), true);
		// A null setter makes these last three properties get-only; no set wrapper exists for
		// `PlaneId`, `planeType` or `PlaneObj`.
		SLua.LuaObject.addMember(l, "PlaneId", new LuaInterface.LuaCSFunction(Lua_Plane.get_PlaneId), null, true);
		SLua.LuaObject.addMember(l, "planeType", new LuaInterface.LuaCSFunction(Lua_Plane.get_planeType), null, true);
		SLua.LuaObject.addMember(l, "PlaneObj", new LuaInterface.LuaCSFunction(Lua_Plane.get_PlaneObj), null, true);
		// `constructor` is given as the factory for this table, together with `typeof(Plane)` as
		// the bound C# type.
		SLua.LuaObject.createTypeMetatable(l, new LuaInterface.LuaCSFunction(Lua_Plane.constructor), typeof(Plane));
	}
}
