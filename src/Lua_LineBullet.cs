/// <summary>
/// Exposes LineBullet to Lua with the same stack layout: an instance in slot 1, arguments after it,
/// and a true flag ahead of any results. Unlike the component wrapper, it registers a constructor
/// and a static Create, and reg chains its metatable to Bullet.
/// </summary>
public class Lua_LineBullet : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			LineBullet o;
			o=new LineBullet();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Init has two overloads, chosen by lua_gettop, which counts self as well. bullet:Init(a, t,
	/// 1.5, b) gives 5 and calls the four-argument form, while adding a bool gives 6 and calls the
	/// five-argument form.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Init(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			if(argc==5){
				LineBullet self=(LineBullet)checkSelf(l);
				Plane a1;
				checkType<Plane>(l,2,out a1);
				PlaneType a2;
				checkEnum<PlaneType>(l,3,out a2);
				float a3;
				checkType(l,4,out a3);
				Plane a4;
				checkType<Plane>(l,5,out a4);
				self.Init(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			else if(argc==6){
				LineBullet self=(LineBullet)checkSelf(l);
				Plane a1;
				checkType<Plane>(l,2,out a1);
				PlaneType a2;
				checkEnum<PlaneType>(l,3,out a2);
				float a3;
				checkType(l,4,out a3);
				Plane a4;
				checkType<Plane>(l,5,out a4);
				bool a5;
				checkType(l,6,out a5);
				self.Init(a1,a2,a3,a4,a5);
				pushValue(l,true);
				return 1;
			}
			// Any other count falls through to here and returns false plus a message instead of
			// throwing, so the caller sees a failure flag rather than an error.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CanRecovery(System.IntPtr l) {
		try {
			LineBullet self=(LineBullet)checkSelf(l);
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
	static public int onUpdate(System.IntPtr l) {
		try {
			LineBullet self=(LineBullet)checkSelf(l);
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
	/// Create_s is static and has no self, so the string and GameObject come from slots 1 and 2
	/// rather than 2 and 3.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Create_s(System.IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			UnityEngine.GameObject a2;
			checkType<UnityEngine.GameObject>(l,2,out a2);
			var ret=LineBullet.Create(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"LineBullet");
		addMember(l,Init);
		addMember(l,CanRecovery);
		addMember(l,onUpdate);
		addMember(l,Create_s);
		createTypeMetatable(l,constructor, typeof(LineBullet),typeof(Bullet));
	}
}
