/*
 * Exposes AutoFocusCamera components to Lua through SLua. It wraps four methods (StartTween,
 * StopTween, SetObj, RemoveObj) and gives read-write accessors for playing, offset, lockX and
 * lockZ. Each callback takes the component from Lua stack slot 1, reads any argument from slot 2,
 * forwards the call to the component and pushes true ahead of any result. reg must run against a
 * Lua state before Lua can reach any of these callbacks.
 */
using System;

using LuaInterface;

using SLua;

using Object = UnityEngine.Object;

using UnityEngine;


public class Lua_AutoFocusCamera : LuaObject
{
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int StartTween(IntPtr l)
	{
		try
		{
			((AutoFocusCamera)LuaObject.checkSelf(l)).StartTween();
			// Only the success flag is pushed, which matches the returned count of 1, since
			// StartTween gives nothing back.
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			// Any exception stops here, including a failed cast when slot 1 is not an
			// AutoFocusCamera. LuaObject.error handles it, and its return value becomes the result
			// count.
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int StopTween(IntPtr l)
	{
		try
		{
			((AutoFocusCamera)LuaObject.checkSelf(l)).StopTween();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetObj(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			UnityEngine.GameObject a1;
			// The GameObject comes from slot 2 because slot 1 holds the component, as in a colon
			// call such as cam:SetObj(go).
			LuaObject.checkType<UnityEngine.GameObject>(l, 2, out a1);
			self.SetObj(a1);
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RemoveObj(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			UnityEngine.GameObject a1;
			LuaObject.checkType<UnityEngine.GameObject>(l, 2, out a1);
			self.RemoveObj(a1);
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_playing(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			// Getters push the true flag first and then the field, and return 2 so both values
			// reach Lua. With playing false, the stack ends with true, false.
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.playing);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_playing(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			bool v;
			LuaObject.checkType(l, 2, out v);
			self.playing = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_offset(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.offset);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_offset(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			UnityEngine.Vector3 v;
			// offset is read from slot 2 as a whole Vector3 and replaces the field. A Lua write of
			// (0, 5, -3) leaves offset at exactly (0, 5, -3).
			LuaObject.checkType(l, 2, out v);
			self.offset = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_lockX(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.lockX);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_lockX(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			bool v;
			LuaObject.checkType(l, 2, out v);
			self.lockX = v;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_lockZ(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, self.lockZ);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_lockZ(IntPtr l)
	{
		try
		{
			AutoFocusCamera self = (AutoFocusCamera)LuaObject.checkSelf(l);
			bool v;
			LuaObject.checkType(l, 2, out v);
			self.lockZ = v;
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
		// Opens the AutoFocusCamera type table. The addMember calls below fill it and must stay
		// between this call and createTypeMetatable.
		getTypeTable(l, "AutoFocusCamera");
		addMember(l,StartTween);
		addMember(l,StopTween);
		addMember(l,SetObj);
		addMember(l,RemoveObj);
		// The trailing true registers playing as an instance property, reached on a component
		// value, with both a getter and a setter.
		addMember(l,"playing",get_playing,set_playing,true);
		addMember(l,"offset",get_offset,set_offset,true);
		addMember(l,"lockX",get_lockX,set_lockX,true);
		addMember(l,"lockZ",get_lockZ,set_lockZ,true);
		// Closes the table with no constructor, so Lua cannot create the component here, and links
		// MonoBehaviour as the parent type.
		createTypeMetatable(l,null, typeof(AutoFocusCamera),typeof(UnityEngine.MonoBehaviour));
	}
}
