/// <summary>
/// Exposes MainPlane to Lua as a Plane subtype. The constructor wrapper makes a new instance, and
/// instance wrappers take the plane from slot 1 and its arguments from slot 2 onward, pushing a
/// true flag and then any return values. The wrappers only forward calls, so any required order
/// between UpdatePlaneBaseData, SetPauseFire, FireBullet or onUpdate is up to MainPlane itself.
/// GetHurt is the only overloaded member and picks its overload by argument count.
/// </summary>
public class Lua_MainPlane : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			MainPlane o;
			o=new MainPlane();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Eleven arguments map to slots 2 through 12 in parameter order, with slot 5 read as a
	/// BulletType enum. There is a single overload, so every argument must be supplied. A failing
	/// checkType at any slot stops the call before UpdatePlaneBaseData runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdatePlaneBaseData(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			UnityEngine.GameObject a2;
			checkType<UnityEngine.GameObject>(l,3,out a2);
			int a3;
			checkType(l,4,out a3);
			BulletType a4;
			checkEnum<BulletType>(l,5,out a4);
			string a5;
			checkType(l,6,out a5);
			BigNumber a6;
			checkType<BigNumber>(l,7,out a6);
			float a7;
			checkType(l,8,out a7);
			float a8;
			checkType(l,9,out a8);
			float a9;
			checkType(l,10,out a9);
			float a10;
			checkType(l,11,out a10);
			UnityEngine.Transform a11;
			checkType<UnityEngine.Transform>(l,12,out a11);
			self.UpdatePlaneBaseData(a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetPlaneId(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			var ret=self.GetPlaneId();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetFirePos(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			var ret=self.GetFirePos();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetBaseAttack(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			var ret=self.GetBaseAttack();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The bool from slot 2 is passed straight through, and GetPauseFire below returns whatever
	/// MainPlane reports for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetPauseFire(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			self.SetPauseFire(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetPauseFire(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			var ret=self.GetPauseFire();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FireBullet(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			self.FireBullet();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// GetHurt chooses its overload by argument count, including self. plane:GetHurt() gives 1 and
	/// calls the parameterless form, while a count of 5 reads a Plane from slot 2 and a PlaneType
	/// from slot 3.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetHurt(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			if(argc==1){
				MainPlane self=(MainPlane)checkSelf(l);
				var ret=self.GetHurt();
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(argc==5){
				MainPlane self=(MainPlane)checkSelf(l);
				Plane a1;
				checkType<Plane>(l,2,out a1);
				PlaneType a2;
				checkEnum<PlaneType>(l,3,out a2);
				// The two out bools are never read from the stack, so slots 4 and 5 only bring the
				// count to 5. Their values after the call are pushed back, giving the flag, the
				// result and both bools, a count of 4.
				bool a3;
				bool a4;
				var ret=self.GetHurt(a1,a2,out a3,out a4);
				pushValue(l,true);
				pushValue(l,ret);
				pushValue(l,a3);
				pushValue(l,a4);
				return 4;
			}
			// Counts other than 1 or 5 end here with false and a message rather than an error.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetBulletSpeed(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			var ret=self.GetBulletSpeed();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetPlaneState(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			PlaneState a1;
			checkEnum<PlaneState>(l,2,out a1);
			self.SetPlaneState(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int onUpdate(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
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
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_additionAttackSpeedPro(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionAttackSpeedPro);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Stores the float from slot 2 directly into the field, and the getter above reads the same
	/// field back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_additionAttackSpeedPro(System.IntPtr l) {
		try {
			MainPlane self=(MainPlane)checkSelf(l);
			float v;
			checkType(l,2,out v);
			self.additionAttackSpeedPro=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"MainPlane");
		addMember(l,UpdatePlaneBaseData);
		addMember(l,GetPlaneId);
		addMember(l,GetFirePos);
		addMember(l,GetBaseAttack);
		addMember(l,SetPauseFire);
		addMember(l,GetPauseFire);
		addMember(l,FireBullet);
		// GetHurt is registered only once, and the choice between overloads happens inside its
		// wrapper at call time.
		addMember(l,GetHurt);
		addMember(l,GetBulletSpeed);
		addMember(l,SetPlaneState);
		addMember(l,onUpdate);
		addMember(l,"additionAttackSpeedPro",get_additionAttackSpeedPro,set_additionAttackSpeedPro,true);
		// Plane is given as the parent type, so the MainPlane metatable is chained under the Plane
		// binding.
		createTypeMetatable(l,constructor, typeof(MainPlane),typeof(Plane));
	}
}
