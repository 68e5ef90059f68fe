/*
 * Gives Lua scripts read and write access, through SLua, to thirteen public fields of a
 * BattleHookBlock component. Three are booleans (showUp, showRight, showNormal). The other ten are
 * Vector3 values in a turnRight set and a turnUp set, each with Start, 0, 1, 2 and End. No method
 * of the component is wrapped, so Lua can only get or set these fields. Every accessor takes the
 * component from slot 1 and pushes true, then either pushes the field and returns 2, or stores the
 * slot 2 value and returns 1. reg installs all thirteen getter and setter pairs on the
 * BattleHookBlock type table.
 */
using System;

using LuaInterface;

using SLua;

using Object = UnityEngine.Object;

using UnityEngine;


public class Lua_BattleHookBlock : LuaObject
{
	/// <summary>
	/// The attribute lets native Lua code call this getter when the build is compiled ahead of
	/// time. Every callback in this class carries the same attribute.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_showUp(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			// The field's value goes on the stack after the success flag, so the stack ends with
			// true and then the boolean, and the returned 2 covers both.
			LuaObject.pushValue(l, self.showUp);
			return 2;
		}
		catch (Exception e)
		{
			// Errors land here, such as slot 1 holding nil or another type. LuaObject.error turns
			// the exception into the callback's return count instead of letting it leave the
			// method.
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_showUp(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			bool v;
			// The new value is read from slot 2, the first slot after self. For block.showUp =
			// true, the field is overwritten with true, and the old value plays no part.
			LuaObject.checkType(l, 2, out v);
			self.showUp = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_showRight(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.showRight);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_showRight(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			bool v;
			LuaObject.checkType(l, 2, out v);
			self.showRight = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_showNormal(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.showNormal);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_showNormal(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			bool v;
			LuaObject.checkType(l, 2, out v);
			// showNormal is written with no check against showUp or showRight, so Lua can set any
			// combination of the three flags.
			self.showNormal = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnRightStart(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			// A Vector3 field is read by value, so what is pushed is the field's state at this
			// moment.
			LuaObject.pushValue(l, self.turnRightStart);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnRightStart(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			// For a Lua assignment of the vector (1, 0, 2), turnRightStart becomes (1, 0, 2) and
			// only true is returned.
			LuaObject.checkType(l, 2, out v);
			self.turnRightStart = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnRight0(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnRight0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnRight0(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			// turnRight0, turnRight1 and turnRight2 are separate fields with separate accessors.
			// Setting one leaves the others, turnRightStart and turnRightEnd unchanged.
			self.turnRight0 = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnRight1(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnRight1);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnRight1(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			self.turnRight1 = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnRight2(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnRight2);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnRight2(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			self.turnRight2 = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnRightEnd(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnRightEnd);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnRightEnd(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			// turnRightEnd is written independently of turnRightStart. Nothing here keeps the
			// start and end of the turnRight set in any order or relation.
			self.turnRightEnd = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnUpStart(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnUpStart);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnUpStart(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			// The turnUp set mirrors the turnRight set field for field, with its own accessors. A
			// write here never touches a turnRight field.
			self.turnUpStart = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnUp0(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnUp0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnUp0(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			self.turnUp0 = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnUp1(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			// If slot 1 holds something that is not a BattleHookBlock, the cast throws before any
			// value is pushed. The stack then gets only what LuaObject.error adds.
			LuaObject.pushValue(l, self.turnUp1);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnUp1(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			self.turnUp1 = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnUp2(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnUp2);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnUp2(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			self.turnUp2 = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_turnUpEnd(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.turnUpEnd);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_turnUpEnd(IntPtr l)
	{
		try
		{
			BattleHookBlock self = (BattleHookBlock)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			LuaObject.checkType(l, 2, out v);
			// The assignment happens before the flag is pushed, so a true result means turnUpEnd
			// already holds the new vector.
			self.turnUpEnd = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	static public void reg(IntPtr l)
	{
		// Opens the BattleHookBlock type table that the thirteen addMember calls fill. Those calls
		// must come after this one and before createTypeMetatable closes the table.
		getTypeTable(l, "BattleHookBlock");
		// Each field is registered under its C# name with its getter and setter. The final true
		// marks it as an instance member, accessed on a component value.
		addMember(l,"showUp",get_showUp,set_showUp,true);
		addMember(l,"showRight",get_showRight,set_showRight,true);
		addMember(l,"showNormal",get_showNormal,set_showNormal,true);
		addMember(l,"turnRightStart",get_turnRightStart,set_turnRightStart,true);
		addMember(l,"turnRight0",get_turnRight0,set_turnRight0,true);
		addMember(l,"turnRight1",get_turnRight1,set_turnRight1,true);
		addMember(l,"turnRight2",get_turnRight2,set_turnRight2,true);
		addMember(l,"turnRightEnd",get_turnRightEnd,set_turnRightEnd,true);
		addMember(l,"turnUpStart",get_turnUpStart,set_turnUpStart,true);
		addMember(l,"turnUp0",get_turnUp0,set_turnUp0,true);
		addMember(l,"turnUp1",get_turnUp1,set_turnUp1,true);
		addMember(l,"turnUp2",get_turnUp2,set_turnUp2,true);
		addMember(l,"turnUpEnd",get_turnUpEnd,set_turnUpEnd,true);
		// No constructor is passed, so Lua cannot create a BattleHookBlock here, and MonoBehaviour
		// is named as the parent type.
		createTypeMetatable(l,null, typeof(BattleHookBlock),typeof(UnityEngine.MonoBehaviour));
	}
}
