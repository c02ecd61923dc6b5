/*
 * Exposes the PlaneSys class to Lua scripts through SLua, so Lua code can construct a PlaneSys,
 * call its methods and read or write its fields. Each exported function takes the Lua state
 * pointer, resolves the PlaneSys instance from stack slot 1, and reads any further arguments from
 * slot 2 onward. It then calls the matching PlaneSys member and pushes a true status flag,
 * followed by the result when there is one. reg builds the Lua type table that binds names to
 * these functions; until it has run, none of them is reachable from Lua.
 */
using System;
using SLua;
using LuaInterface;
using System.Collections.Generic;
/// <summary>
/// Every wrapper follows one calling convention: its int return is the count of values it pushed, 1
/// for the flag alone or 2 for the flag and a value, and any exception is handed to error, whose
/// return becomes that count.
/// </summary>
public class Lua_PlaneSys : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			PlaneSys o=new PlaneSys();
			// The true flag comes first so Lua receives a status before the object, matching the
			// order the other wrappers use.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearData(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			self.ClearData();
			// Void methods push only the status flag, so Lua gets a single true back on success.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearDataForShuttle(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			self.ClearDataForShuttle();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetRestrainType(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			PlaneType a1;
			// If slot 2 cannot be converted to a PlaneType, checkEnum throws before
			// SetRestrainType runs, so a bad first argument leaves the object unchanged.
			checkEnum(l,2,out a1);
			PlaneType a2;
			checkEnum(l,3,out a2);
			self.SetRestrainType(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsRestrain(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			PlaneType a1;
			checkEnum(l,2,out a1);
			PlaneType a2;
			checkEnum(l,3,out a2);
			var ret=self.IsRestrain(a1,a2);
			// Lua sees true, then the value from IsRestrain; callers read the second return, not
			// the first.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			UnityEngine.Transform a1;
			checkType(l,2,out a1);
			UnityEngine.Transform a2;
			checkType(l,3,out a2);
			UnityEngine.Transform a3;
			checkType(l,4,out a3);
			UnityEngine.Transform a4;
			checkType(l,5,out a4);
			self.SetTemp(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AdditionAttribute(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			Int32 a1;
			checkType(l,2,out a1);
			PlaneType a2;
			checkEnum(l,3,out a2);
			Single a3;
			checkType(l,4,out a3);
			self.AdditionAttribute(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AdditionBuffAttribute(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			Int32 a1;
			checkType(l,2,out a1);
			PlaneType a2;
			checkEnum(l,3,out a2);
			Single a3;
			checkType(l,4,out a3);
			self.AdditionBuffAttribute(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBuff(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			Buff a1;
			checkType(l,2,out a1);
			self.AddBuff(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetBuffEffect(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			Int32 a1;
			checkType(l,2,out a1);
			var ret=self.GetBuffEffect(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Update(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			Single a1;
			checkType(l,2,out a1);
			self.Update(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buffs(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buffs);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buffs(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			List<Buff> v;
			checkType(l,2,out v);
			self.buffs=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_restrainType(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.restrainType);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_restrainType(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			PlaneType[] v;
			// checkArray is used here instead of checkType because the field is an array; its
			// result is assigned directly to the field.
			checkArray(l,2,out v);
			self.restrainType=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_planeTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.planeTemp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_planeTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			UnityEngine.Transform v;
			checkType(l,2,out v);
			self.planeTemp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_playerPlaneTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.playerPlaneTemp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_playerPlaneTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			UnityEngine.Transform v;
			checkType(l,2,out v);
			self.playerPlaneTemp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enemyPlaneTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enemyPlaneTemp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enemyPlaneTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			UnityEngine.Transform v;
			checkType(l,2,out v);
			self.enemyPlaneTemp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_planeEffectTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.planeEffectTemp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_planeEffectTemp(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			UnityEngine.Transform v;
			checkType(l,2,out v);
			self.planeEffectTemp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBossAtk(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBossAtk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionRestrain(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionRestrain);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionAtk(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionAtk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionPenetrate(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionPenetrate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionCritPro(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionCritPro);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionCrit(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionCrit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBulletSpeed(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBulletSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionAttackSpeed(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionAttackSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBulletSpeedPro(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBulletSpeedPro);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionAttackSpeedPro(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionAttackSpeedPro);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffBossAtk(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffBossAtk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffRestrain(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffRestrain);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffAtk(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffAtk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffPenetrate(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffPenetrate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffCritPro(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffCritPro);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffCrit(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffCrit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffBulletSpeed(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffBulletSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffAttackSpeed(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffAttackSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffBulletSpeedPro(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffBulletSpeedPro);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_additionBuffAttackSpeedPro(IntPtr l) {
		try {
			PlaneSys self=(PlaneSys)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.additionBuffAttackSpeedPro);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Must run once per Lua state before scripts use PlaneSys; it opens the PlaneSys type table,
	/// adds every member, then finalizes the table with the constructor.
	/// </summary>
	static public void reg(IntPtr l) {
		// Opens the table that the following addMember calls fill, so it must come before them.
		getTypeTable(l,"PlaneSys");
		// Methods are registered by delegate alone, with no name argument, unlike the properties
		// below.
		addMember(l,ClearData);
		addMember(l,ClearDataForShuttle);
		addMember(l,SetRestrainType);
		addMember(l,IsRestrain);
		addMember(l,SetTemp);
		addMember(l,AdditionAttribute);
		addMember(l,AdditionBuffAttribute);
		addMember(l,AddBuff);
		addMember(l,GetBuffEffect);
		addMember(l,Update);
		// Properties are registered with a Lua-visible name, a getter and a setter; the trailing
		// true marks each one as an instance member, read through an object rather than the type.
		addMember(l,"buffs",get_buffs,set_buffs,true);
		addMember(l,"restrainType",get_restrainType,set_restrainType,true);
		addMember(l,"planeTemp",get_planeTemp,set_planeTemp,true);
		addMember(l,"playerPlaneTemp",get_playerPlaneTemp,set_playerPlaneTemp,true);
		addMember(l,"enemyPlaneTemp",get_enemyPlaneTemp,set_enemyPlaneTemp,true);
		addMember(l,"planeEffectTemp",get_planeEffectTemp,set_planeEffectTemp,true);
		// A null setter leaves the property readable but gives Lua no way to write it.
		addMember(l,"additionBossAtk",get_additionBossAtk,null,true);
		addMember(l,"additionRestrain",get_additionRestrain,null,true);
		addMember(l,"additionAtk",get_additionAtk,null,true);
		addMember(l,"additionPenetrate",get_additionPenetrate,null,true);
		addMember(l,"additionCritPro",get_additionCritPro,null,true);
		addMember(l,"additionCrit",get_additionCrit,null,true);
		addMember(l,"additionBulletSpeed",get_additionBulletSpeed,null,true);
		addMember(l,"additionAttackSpeed",get_additionAttackSpeed,null,true);
		addMember(l,"additionBulletSpeedPro",get_additionBulletSpeedPro,null,true);
		addMember(l,"additionAttackSpeedPro",get_additionAttackSpeedPro,null,true);
		addMember(l,"additionBuffBossAtk",get_additionBuffBossAtk,null,true);
		addMember(l,"additionBuffRestrain",get_additionBuffRestrain,null,true);
		addMember(l,"additionBuffAtk",get_additionBuffAtk,null,true);
		addMember(l,"additionBuffPenetrate",get_additionBuffPenetrate,null,true);
		addMember(l,"additionBuffCritPro",get_additionBuffCritPro,null,true);
		addMember(l,"additionBuffCrit",get_additionBuffCrit,null,true);
		addMember(l,"additionBuffBulletSpeed",get_additionBuffBulletSpeed,null,true);
		addMember(l,"additionBuffAttackSpeed",get_additionBuffAttackSpeed,null,true);
		addMember(l,"additionBuffBulletSpeedPro",get_additionBuffBulletSpeedPro,null,true);
		addMember(l,"additionBuffAttackSpeedPro",get_additionBuffAttackSpeedPro,null,true);
		// Closes the registration by attaching the constructor and the CLR type, so PlaneSys(...)
		// in Lua reaches the constructor wrapper; it must come after all addMember calls that fill
		// the table.
		createTypeMetatable(l,constructor, typeof(PlaneSys));
	}
}
