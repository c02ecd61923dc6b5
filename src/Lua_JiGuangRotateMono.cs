/// <summary>
/// Lets Lua drive a JiGuangRotateMono component. Each wrapper takes the component from stack slot 1
/// and its arguments from slot 2 onward, calls the matching C# member, then pushes a true flag
/// followed by any results. The int it returns is the count of pushed values, flag included. Any
/// exception is caught and passed to error, so it is reported to Lua instead of escaping the native
/// callback. reg builds the type table and binds it under the MonoBehaviour metatable.
/// </summary>
public class Lua_JiGuangRotateMono : SLua.LuaObject {
	/// <summary>
	/// RaySphere takes its second vector by ref, so a2 is read from slot 3 and also sent back. For
	/// comp:RaySphere(p, q), Lua gets the flag, the method's result, and then q as RaySphere left
	/// it, which is why the count is 3.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int RaySphere(System.IntPtr l) {
		UnityEngine.Vector2 a1, a2;
		try {
			// The cast fails when slot 1 is not a JiGuangRotateMono, and that failure goes through
			// the same catch and error path.
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			checkType(l,2,out a1);
			checkType(l,3,out a2);
			var ret=self.RaySphere(a1,ref a2);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a2);
			return 3;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Reads three Transforms from slots 2 to 4 and a float from slot 5, in that order. If any
	/// checkType throws, self.Init is never reached, so the component keeps its previous setup.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Init(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			UnityEngine.Transform a1;
			checkType<UnityEngine.Transform>(l,2,out a1);
			UnityEngine.Transform a2;
			checkType<UnityEngine.Transform>(l,3,out a2);
			UnityEngine.Transform a3;
			checkType<UnityEngine.Transform>(l,4,out a3);
			float a4;
			checkType(l,5,out a4);
			self.Init(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Argument order is int, float, float, float in slots 2 to 5, with nothing returned beyond the
	/// flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int DoRotate(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			float a2;
			checkType(l,3,out a2);
			float a3;
			checkType(l,4,out a3);
			float a4;
			checkType(l,5,out a4);
			self.DoRotate(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// reg binds each get_ and set_ pair under one field name, so comp.tfJiGuang reads through this
	/// getter and an assignment goes through the setter, which reads the new value from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tfJiGuang(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tfJiGuang);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_tfJiGuang(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			UnityEngine.Transform v;
			checkType<UnityEngine.Transform>(l,2,out v);
			self.tfJiGuang=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tfHitEffect(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tfHitEffect);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_tfHitEffect(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			UnityEngine.Transform v;
			checkType<UnityEngine.Transform>(l,2,out v);
			self.tfHitEffect=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tfCircle(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tfCircle);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_tfCircle(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			UnityEngine.Transform v;
			checkType<UnityEngine.Transform>(l,2,out v);
			self.tfCircle=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_circleRadius(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.circleRadius);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The value is read as a float from slot 2 and stored directly, with no range check here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_circleRadius(System.IntPtr l) {
		try {
			JiGuangRotateMono self=(JiGuangRotateMono)checkSelf(l);
			float v;
			checkType(l,2,out v);
			self.circleRadius=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Every addMember writes into the table opened by getTypeTable, so that call must come first
	/// and createTypeMetatable last.
	/// </summary>
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"JiGuangRotateMono");
		addMember(l,RaySphere);
		addMember(l,Init);
		addMember(l,DoRotate);
		addMember(l,"tfJiGuang",get_tfJiGuang,set_tfJiGuang,true);
		addMember(l,"tfHitEffect",get_tfHitEffect,set_tfHitEffect,true);
		addMember(l,"tfCircle",get_tfCircle,set_tfCircle,true);
		addMember(l,"circleRadius",get_circleRadius,set_circleRadius,true);
		// Null is passed where the other wrappers pass a constructor, so Lua gets no creation call
		// for this component.
		createTypeMetatable(l,null, typeof(JiGuangRotateMono),typeof(UnityEngine.MonoBehaviour));
	}
}
