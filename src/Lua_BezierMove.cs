/*
 * Binds existing BezierMove components to Lua through SLua. Each wrapper resolves the receiver
 * with checkSelf and reads any further arguments from stack slot 2 onward. It then calls the
 * matching BezierMove member and pushes true, followed by any result, returning the number of
 * values pushed. Exceptions go to SLua's error helper. reg adds four methods, three read-write
 * fields and a write-only OnComplete delegate, and passes no constructor.
 */
using System;
using LuaInterface;

public class Lua_BezierMove : SLua.LuaObject {
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int ResetData(IntPtr l) {
        UnityEngine.Vector3 a1;
        UnityEngine.Vector3 a2;
        UnityEngine.Vector3 a3;
        try {
            // If checkSelf yields something that is not a BezierMove, the cast throws and the
            // catch block reports it, so ResetData is never reached.
            BezierMove self=(BezierMove)checkSelf(l);
            // Three Vector3 values are read from slots 2 to 4 and two floats from slots 5 and 6.
            // All five are passed to ResetData in that order.
            SLua.LuaObject.checkType(l,2,out a1);
            SLua.LuaObject.checkType(l,3,out a2);
            SLua.LuaObject.checkType(l,4,out a3);
            System.Single a4;
            SLua.LuaObject.checkType(l,5,out a4);
            System.Single a5;
            SLua.LuaObject.checkType(l,6,out a5);
            self.ResetData(a1,a2,a3,a4,a5);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int SetComplete(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            System.Int32 a1;
            // SetComplete takes an int from slot 2 and a string from slot 3.
            SLua.LuaObject.checkType(l,2,out a1);
            System.String a2;
            SLua.LuaObject.checkType(l,3,out a2);
            self.SetComplete(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int StartMove(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            // StartMove takes no arguments beyond the receiver, and only the success flag comes
            // back.
            self.StartMove();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int PauseMove(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            // PauseMove mirrors StartMove: receiver only, with a count of 1.
            self.PauseMove();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_isWord(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            SLua.LuaObject.pushValue(l,true);
            // The receiver's current isWord value is pushed second.
            SLua.LuaObject.pushValue(l,self.isWord);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_isWord(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            System.Boolean v;
            SLua.LuaObject.checkType(l,2,out v);
            self.isWord=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_isRotate(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            SLua.LuaObject.pushValue(l,true);
            // isRotate is read straight from the receiver instance, not from any shared object.
            SLua.LuaObject.pushValue(l,self.isRotate);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_isRotate(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            System.Boolean v;
            SLua.LuaObject.checkType(l,2,out v);
            self.isRotate=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_defaultAngle(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,self.defaultAngle);
            return 2;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_defaultAngle(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            System.Single v;
            SLua.LuaObject.checkType(l,2,out v);
            // defaultAngle is stored as given, with no range check or normalisation in this
            // wrapper.
            self.defaultAngle=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_OnComplete(IntPtr l) {
        try {
            BezierMove self=(BezierMove)checkSelf(l);
            BezierMove.MoveOverCallback v;
            // checkDelegate reports how Lua wants the delegate applied. A code of 0 replaces
            // OnComplete outright, 1 adds v to the invocation list, and 2 removes it. Any other
            // code leaves OnComplete untouched but still pushes the success flag.
            int op=SLua.LuaDelegation.checkDelegate(l,2,out v);
            if(op==0) self.OnComplete=v;
            else if(op==1) self.OnComplete+=v;
            else if(op==2) self.OnComplete-=v;
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
    static public void reg(IntPtr l) {
        SLua.LuaObject.getTypeTable(l,"BezierMove");
        SLua.LuaObject.addMember(l,ResetData);
        SLua.LuaObject.addMember(l,SetComplete);
        SLua.LuaObject.addMember(l,StartMove);
        SLua.LuaObject.addMember(l,PauseMove);
        // The trailing true registers these as instance properties, which matches accessors that
        // act on the receiver returned by checkSelf.
        SLua.LuaObject.addMember(l,"isWord",get_isWord,set_isWord,true);
        SLua.LuaObject.addMember(l,"isRotate",get_isRotate,set_isRotate,true);
        SLua.LuaObject.addMember(l,"defaultAngle",get_defaultAngle,set_defaultAngle,true);
        // The getter is null, so Lua can assign, add to or remove from OnComplete but cannot read
        // it back.
        SLua.LuaObject.addMember(l,"OnComplete",null,set_OnComplete,true);
        // A null constructor leaves Lua with no way to create a BezierMove; it can only work on
        // instances that already exist. MonoBehaviour is given as the base type.
        SLua.LuaObject.createTypeMetatable(l,null, typeof(BezierMove),typeof(UnityEngine.MonoBehaviour));
    }
}
