/// <summary>
/// Exposes MainPlaneBullet to Lua as a Bullet subtype, with a constructor, a static Create, and
/// instance wrappers. The instance wrappers take the bullet from slot 1 and push a true flag ahead
/// of any result. AngleToDir takes one float and GetAngleByDir takes two Vector3 values, and each
/// returns a single value after the flag.
/// </summary>
public class Lua_MainPlaneBullet : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			MainPlaneBullet o;
			o=new MainPlaneBullet();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The argument order differs from LineBullet.Init: here the float sits between the two Planes,
	/// the PlaneType comes fourth, and an int follows in slot 6. There is only one overload, so the
	/// argument count is not checked and missing slots fail inside checkType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Init(System.IntPtr l) {
		try {
			MainPlaneBullet self=(MainPlaneBullet)checkSelf(l);
			Plane a1;
			checkType<Plane>(l,2,out a1);
			float a2;
			checkType(l,3,out a2);
			Plane a3;
			checkType<Plane>(l,4,out a3);
			PlaneType a4;
			checkEnum<PlaneType>(l,5,out a4);
			int a5;
			checkType(l,6,out a5);
			self.Init(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CanRecovery(System.IntPtr l) {
		try {
			MainPlaneBullet self=(MainPlaneBullet)checkSelf(l);
			var ret=self.CanRecovery();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int AngleToDir(System.IntPtr l) {
		try {
			MainPlaneBullet self=(MainPlaneBullet)checkSelf(l);
			float a1;
			checkType(l,2,out a1);
			var ret=self.AngleToDir(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Both vectors are read from slots 2 and 3 and passed to GetAngleByDir in that order, so
	/// swapping them in Lua swaps them in the call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetAngleByDir(System.IntPtr l) {
		UnityEngine.Vector3 a1,a2;
		try {
			MainPlaneBullet self=(MainPlaneBullet)checkSelf(l);
			checkType(l,2,out a1);
			checkType(l,3,out a2);
			var ret=self.GetAngleByDir(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int onUpdate(System.IntPtr l) {
		try {
			MainPlaneBullet self=(MainPlaneBullet)checkSelf(l);
			float a1;
			checkType(l,2,out a1);
			self.onUpdate(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Static, so the string and GameObject are read from slots 1 and 2 with no self.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Create_s(System.IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			UnityEngine.GameObject a2;
			checkType<UnityEngine.GameObject>(l,2,out a2);
			var ret=MainPlaneBullet.Create(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"MainPlaneBullet");
		addMember(l,Init);
		addMember(l,CanRecovery);
		addMember(l,AngleToDir);
		addMember(l,GetAngleByDir);
		addMember(l,onUpdate);
		addMember(l,Create_s);
		// The constructor is passed here, so Lua can create a MainPlaneBullet directly, and Bullet
		// is its parent in the metatable chain.
		createTypeMetatable(l,constructor, typeof(MainPlaneBullet),typeof(Bullet));
	}
}
