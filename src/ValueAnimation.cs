/*
 * A tween that maps each curve sample linearly from from to to and passes it to a Lua function,
 * together with component.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SLua;

/// <summary>
/// 动画扩展
/// </summary>
[CustomLuaClass]
public class ValueAnimation:TTweenAnimation
{	
	public string luaCmd;
	public Component component;
	public float from=0;
	public float to;
	LuaFunction luaFunc;

	protected override void TweenPlayIntervarl(float value)
	{
		if (null == luaFunc)
		{
			// Resolved once: the global helper is called with luaCmd, and the function it returns
			// is cached.
			luaFunc = LuaState.main.getFunction("get_tweenhelper_fn");
			luaFunc = (LuaFunction)luaFunc.call(luaCmd);
		}

		// From 10 to 30, a sample of 0.25 passes 15.
		luaFunc.call(component, from + (to - from) * value);
	}

    public override void OnDestroy()
    {
        luaFunc = null;
    }
}
