/*
 * Lets Lua scripts attach per-update callbacks to a BattleManager. AddUpdateAction and
 * RemoveUpdateAction forward a Lua function converted to Action<float>. OnUpdate can be assigned,
 * added to or removed from, but not read.
 */
using System;

using LuaInterface;

using SLua;

using Object = UnityEngine.Object;



public class Lua_BattleManager : LuaObject
{
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddUpdateAction(IntPtr l)
	{
		try
		{
			BattleManager self = (BattleManager)LuaObject.checkSelf(l);
			System.Action<System.Single> a1;
			LuaDelegation.checkDelegate(l, 2, out a1);
			self.AddUpdateAction(a1);
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RemoveUpdateAction(IntPtr l)
	{
		try
		{
			BattleManager self = (BattleManager)LuaObject.checkSelf(l);
			System.Action<System.Single> a1;
			LuaDelegation.checkDelegate(l, 2, out a1);
			self.RemoveUpdateAction(a1);
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_OnUpdate(IntPtr l)
	{
		try
		{
			BattleManager self = (BattleManager)LuaObject.checkSelf(l);
			System.Action<System.Single> v;
			// checkDelegate reports which operation the Lua side asked for: 0 replaces OnUpdate, 1
			// adds v and 2 removes v. Any other result leaves OnUpdate unchanged but still returns
			// true.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnUpdate=v;
			else if(op==1) self.OnUpdate+=v;
			else if(op==2) self.OnUpdate-=v;
			LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return LuaObject.error(l,e);
		}
	}
	static public void reg(IntPtr l)
	{
		getTypeTable(l, "BattleManager");
		addMember(l,AddUpdateAction);
		addMember(l,RemoveUpdateAction);
		// The null getter makes OnUpdate write-only from Lua.
		addMember(l,"OnUpdate",null,set_OnUpdate,true);
		createTypeMetatable(l,null, typeof(BattleManager),typeof(UnityEngine.MonoBehaviour));
	}
}
