/*
 * Exposes a BattleRole component's methods and fields to Lua scripts through SLua. Each static
 * function receives the Lua state pointer and reads the BattleRole instance from stack slot 1 with
 * checkSelf. It reads any further arguments from slots 2 onward, calls the matching C# member, and
 * pushes true followed by any result; the int it returns tells Lua how many values were pushed.
 * Any exception goes to LuaObject.error instead of escaping into native code. reg must run against
 * a Lua state before scripts can use the type: it builds the BattleRole type table, attaches every
 * function and property accessor, and links the table under MonoBehaviour.
 */
using LuaInterface;
using SLua;
using System;
using UnityEngine;

/// <summary>
/// Holds only static callbacks and keeps no fields, so all state lives in the BattleRole objects
/// passed on the Lua stack and in the Lua tables that reg fills.
/// </summary>
public class Lua_BattleRole : LuaObject
{
	/// <summary>
	/// MonoPInvokeCallback marks each function as callable from native Lua code through a
	/// LuaCSFunction delegate, and every wrapper below carries it. Pause takes nothing beyond self
	/// and pushes a single true, so Lua receives one value and no result from BattleRole.Pause.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Pause(IntPtr l)
	{
		try
		{
			// Slot 1 holds the object the method was called on. The cast throws if that slot holds
			// some other type, and the throw is routed to the catch below rather than reaching
			// BattleRole.
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.Pause();
			// The leading true is the success marker every wrapper pushes before any result, and
			// the returned count includes it.
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			// error turns the exception into a Lua-side error report, and its return value is
			// handed straight back as the count of pushed values.
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Same shape as Pause: only self is read, and one value is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Play(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.Play();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Same shape as Pause, forwarding to BattleRole.PauseAnim.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PauseAnim(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.PauseAnim();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Chooses between two BattleRole.PlayAnim overloads by stack size alone, not by the types of
	/// the arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PlayAnim(IntPtr l)
	{
		try
		{
			// lua_gettop counts self too, so obj:PlayAnim() gives 1 and obj:PlayAnim(action) gives
			// 2.
			int num = LuaDLL.lua_gettop(l);
			int result;
			if (num == 1)
			{
				BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
				battleRole.PlayAnim();
				LuaObject.pushValue(l, true);
				result = 1;
			}
			else if (num == 2)
			{
				BattleRole battleRole2 = (BattleRole)LuaObject.checkSelf(l);
				MapRoleActionType mapRoleActionType;
				// Slot 2 must convert to MapRoleActionType. A value that cannot become that enum
				// throws here, before PlayAnim runs.
				LuaObject.checkEnum<MapRoleActionType>(l, 2, out mapRoleActionType);
				battleRole2.PlayAnim(mapRoleActionType);
				LuaObject.pushValue(l, true);
				result = 1;
			}
			else
			{
				// Any other count, such as obj:PlayAnim(a, b) with a stack of 3, calls nothing. It
				// returns two values, false and a message string, instead of raising an exception.
				LuaObject.pushValue(l, false);
				LuaDLL.lua_pushstring(l, "No matched override function to call");
				result = 2;
			}
			return result;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Same shape as Pause, forwarding to BattleRole.ResumeAtkEffect with no arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ResumeAtkEffect(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.ResumeAtkEffect();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Reads slot 2 as a bool and passes it unchanged to BattleRole.SetMirror, then pushes only the
	/// success marker.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMirror(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			bool invert;
			LuaObject.checkType(l, 2, out invert);
			battleRole.SetMirror(invert);
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Returns two values: the success true, then the bool from BattleRole.IsMirror.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int IsMirror(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			bool value = battleRole.IsMirror();
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, value);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Slot 2 is read as an int index. The Material that BattleRole.SwitchMat returns is pushed
	/// after true, whatever it is.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SwitchMat(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			int index;
			LuaObject.checkType(l, 2, out index);
			Material o = battleRole.SwitchMat(index);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, o);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Uses the same count-based dispatch as PlayAnim: a stack of 2 picks RunFrame(int), and a
	/// stack of 3 picks RunFrame(int, float).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RunFrame(IntPtr l)
	{
		try
		{
			int num = LuaDLL.lua_gettop(l);
			int result;
			if (num == 2)
			{
				BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
				int k;
				LuaObject.checkType(l, 2, out k);
				battleRole.RunFrame(k);
				LuaObject.pushValue(l, true);
				result = 1;
			}
			else if (num == 3)
			{
				BattleRole battleRole2 = (BattleRole)LuaObject.checkSelf(l);
				int index;
				LuaObject.checkType(l, 2, out index);
				float passedTime;
				// The third slot must convert to float. With obj:RunFrame(4, 0.5) the stack is
				// [obj, 4, 0.5], so index is 4 and passedTime is 0.5.
				LuaObject.checkType(l, 3, out passedTime);
				battleRole2.RunFrame(index, passedTime);
				LuaObject.pushValue(l, true);
				result = 1;
			}
			else
			{
				// Stack sizes other than 2 or 3 get false and a message string, two values, and
				// RunFrame is not called.
				LuaObject.pushValue(l, false);
				LuaDLL.lua_pushstring(l, "No matched override function to call");
				result = 2;
			}
			return result;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Reads a float time from slot 2, passes it to BattleRole.JumpFrame, and pushes its bool
	/// result after the success marker.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int JumpFrame(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			float time;
			LuaObject.checkType(l, 2, out time);
			bool b = battleRole.JumpFrame(time);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, b);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Pushes the Vector3 from BattleRole.GetPosition after the success marker, two values in all.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetPosition(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Vector3 position = battleRole.GetPosition();
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, position);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Pushes true, then the float from GetPositionX.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetPositionX(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			float positionX = battleRole.GetPositionX();
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, positionX);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Pushes true, then the float from GetPositionY.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetPositionY(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			float positionY = battleRole.GetPositionY();
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, positionY);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Needs three numbers in slots 2 to 4, read in order as x, y, z, so obj:SetPosition(1, 2, 3)
	/// calls SetPosition(1, 2, 3). Unlike the overloaded wrappers, it does not check the stack size
	/// before reading.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetPosition(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			float x;
			LuaObject.checkType(l, 2, out x);
			float y;
			LuaObject.checkType(l, 3, out y);
			float z;
			LuaObject.checkType(l, 4, out z);
			battleRole.SetPosition(x, y, z);
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Reads slot 2 as an int and passes it to BattleRole.FaceTo, pushing only the success marker.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int FaceTo(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			int index;
			LuaObject.checkType(l, 2, out index);
			battleRole.FaceTo(index);
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Same shape as Pause, forwarding to BattleRole.Clear.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Clear(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.Clear();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Same shape as Pause, forwarding to BattleRole.ClearEffect.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ClearEffect(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.ClearEffect();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Lets Lua call BattleRole.OnDisable directly, like any other member, and pushes only true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OnDisable(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.OnDisable();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Forwards to BattleRole.Destroy with no arguments and pushes only true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Destroy(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			battleRole.Destroy();
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for the heroAnim field. Every property getter in this class pushes true and then the
	/// current value, two values in all.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_heroAnim(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.heroAnim);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Setter for heroAnim. Slot 2 holds the new value, which checkType&lt;RoleAnimation&gt;
	/// converts before it is stored, and only true is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_heroAnim(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			RoleAnimation heroAnim;
			LuaObject.checkType<RoleAnimation>(l, 2, out heroAnim);
			battleRole.heroAnim = heroAnim;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for matSwitcher, pushing true and the stored MaterialSwitcher.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_matSwitcher(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.matSwitcher);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Converts slot 2 to MaterialSwitcher before assigning it, so a value of another type throws
	/// and leaves the field as it was.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_matSwitcher(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			MaterialSwitcher matSwitcher;
			LuaObject.checkType<MaterialSwitcher>(l, 2, out matSwitcher);
			battleRole.matSwitcher = matSwitcher;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for the camera field, pushing true and the stored Camera.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_camera(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.camera);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Converts slot 2 to Camera and stores it in the camera field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_camera(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Camera camera;
			LuaObject.checkType<Camera>(l, 2, out camera);
			battleRole.camera = camera;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for uiCamera, which is separate from camera even though both hold a Camera.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_uiCamera(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.uiCamera);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Converts slot 2 to Camera and stores it in uiCamera, not in camera.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_uiCamera(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Camera uiCamera;
			LuaObject.checkType<Camera>(l, 2, out uiCamera);
			battleRole.uiCamera = uiCamera;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for dissolveSrc, pushing true and the stored Texture.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_dissolveSrc(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.dissolveSrc);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Converts slot 2 to Texture and stores it in dissolveSrc.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_dissolveSrc(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Texture dissolveSrc;
			LuaObject.checkType<Texture>(l, 2, out dissolveSrc);
			battleRole.dissolveSrc = dissolveSrc;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for dir, pushing true and the stored Vector3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_dir(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.dir);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Setter for dir.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_dir(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Vector3 dir;
			// A Vector3 goes through the non-generic checkType overload, unlike the object-typed
			// setters around it, which name their type explicitly.
			LuaObject.checkType(l, 2, out dir);
			battleRole.dir = dir;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for BipRoot, pushing true and the stored Transform.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_BipRoot(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.BipRoot);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Converts slot 2 to Transform and stores it in BipRoot. Every remaining Transform setter
	/// below works the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_BipRoot(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform bipRoot;
			LuaObject.checkType<Transform>(l, 2, out bipRoot);
			battleRole.BipRoot = bipRoot;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for headPoint.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_headPoint(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.headPoint);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in headPoint.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_headPoint(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform headPoint;
			LuaObject.checkType<Transform>(l, 2, out headPoint);
			battleRole.headPoint = headPoint;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for bodyPoint.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_bodyPoint(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.bodyPoint);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in bodyPoint.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_bodyPoint(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform bodyPoint;
			LuaObject.checkType<Transform>(l, 2, out bodyPoint);
			battleRole.bodyPoint = bodyPoint;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for leftHand.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_leftHand(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.leftHand);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in leftHand.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_leftHand(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform leftHand;
			LuaObject.checkType<Transform>(l, 2, out leftHand);
			battleRole.leftHand = leftHand;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for rightHand.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_rightHand(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.rightHand);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in rightHand.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_rightHand(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform rightHand;
			LuaObject.checkType<Transform>(l, 2, out rightHand);
			battleRole.rightHand = rightHand;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for pelvis.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_pelvis(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.pelvis);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in pelvis.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_pelvis(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform pelvis;
			LuaObject.checkType<Transform>(l, 2, out pelvis);
			battleRole.pelvis = pelvis;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for leftFoot.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_leftFoot(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.leftFoot);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in leftFoot.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_leftFoot(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform leftFoot;
			LuaObject.checkType<Transform>(l, 2, out leftFoot);
			battleRole.leftFoot = leftFoot;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for rightFoot.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_rightFoot(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.rightFoot);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in rightFoot.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_rightFoot(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform rightFoot;
			LuaObject.checkType<Transform>(l, 2, out rightFoot);
			battleRole.rightFoot = rightFoot;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for weaponPoint1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_weaponPoint1(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.weaponPoint1);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in weaponPoint1. The local name drops the digit, but the target field is
	/// weaponPoint1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_weaponPoint1(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform weaponPoint;
			LuaObject.checkType<Transform>(l, 2, out weaponPoint);
			battleRole.weaponPoint1 = weaponPoint;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for weaponPoint2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_weaponPoint2(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.weaponPoint2);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Stores a Transform in weaponPoint2, using the same local name as the weaponPoint1 setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_weaponPoint2(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			Transform weaponPoint;
			LuaObject.checkType<Transform>(l, 2, out weaponPoint);
			battleRole.weaponPoint2 = weaponPoint;
			LuaObject.pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for render. It has no matching setter, because reg registers null in that slot.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_render(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.render);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Getter for footPoint. It also has no setter, so Lua can only read it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_footPoint(IntPtr l)
	{
		try
		{
			BattleRole battleRole = (BattleRole)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, battleRole.footPoint);
			return 2;
		}
		catch (Exception e)
		{
			return LuaObject.error(l, e);
		}
	}

	/// <summary>
	/// Must run once per Lua state before scripts touch BattleRole. The steps run in a fixed order:
	/// getTypeTable opens the table, the addMember calls fill it, and createTypeMetatable finishes
	/// it.
	/// </summary>
	public static void reg(IntPtr l)
	{
		// Opens the table named BattleRole, and the addMember calls below write into it.
		LuaObject.getTypeTable(l, "BattleRole");
		// Method entries are registered under each delegate's own method name, so renaming a
		// wrapper changes the name Lua scripts call.
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.Pause));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.Play));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.PauseAnim));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.PlayAnim));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.ResumeAtkEffect));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.SetMirror));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.IsMirror));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.SwitchMat));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.RunFrame));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.JumpFrame));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.GetPosition));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.GetPositionX));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.GetPositionY));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.SetPosition));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.FaceTo));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.Clear));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.ClearEffect));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.OnDisable));
		LuaObject.addMember(l, new LuaCSFunction(Lua_BattleRole.Destroy));
		// Property entries take a name, a getter, a setter and a trailing true flag. The name
		// string, not the wrapper's name, is what Lua scripts use.
		LuaObject.addMember(l, "heroAnim", new LuaCSFunction(Lua_BattleRole.get_heroAnim), new LuaCSFunction(Lua_BattleRole.set_heroAnim), true);
		LuaObject.addMember(l, "matSwitcher", new LuaCSFunction(Lua_BattleRole.get_matSwitcher), new LuaCSFunction(Lua_BattleRole.set_matSwitcher), true);
		LuaObject.addMember(l, "camera", new LuaCSFunction(Lua_BattleRole.get_camera), new LuaCSFunction(Lua_BattleRole.set_camera), true);
		LuaObject.addMember(l, "uiCamera", new LuaCSFunction(Lua_BattleRole.get_uiCamera), new LuaCSFunction(Lua_BattleRole.set_uiCamera), true);
		LuaObject.addMember(l, "dissolveSrc", new LuaCSFunction(Lua_BattleRole.get_dissolveSrc), new LuaCSFunction(Lua_BattleRole.set_dissolveSrc), true);
		LuaObject.addMember(l, "dir", new LuaCSFunction(Lua_BattleRole.get_dir), new LuaCSFunction(Lua_BattleRole.set_dir), true);
		LuaObject.addMember(l, "BipRoot", new LuaCSFunction(Lua_BattleRole.get_BipRoot), new LuaCSFunction(Lua_BattleRole.set_BipRoot), true);
		LuaObject.addMember(l, "headPoint", new LuaCSFunction(Lua_BattleRole.get_headPoint), new LuaCSFunction(Lua_BattleRole.set_headPoint), true);
		LuaObject.addMember(l, "bodyPoint", new LuaCSFunction(Lua_BattleRole.get_bodyPoint), new LuaCSFunction(Lua_BattleRole.set_bodyPoint), true);
		LuaObject.addMember(l, "leftHand", new LuaCSFunction(Lua_BattleRole.get_leftHand), new LuaCSFunction(Lua_BattleRole.set_leftHand), true);
		LuaObject.addMember(l, "rightHand", new LuaCSFunction(Lua_BattleRole.get_rightHand), new LuaCSFunction(Lua_BattleRole.set_rightHand), true);
		LuaObject.addMember(l, "pelvis", new LuaCSFunction(Lua_BattleRole.get_pelvis), new LuaCSFunction(Lua_BattleRole.set_pelvis), true);
		LuaObject.addMember(l, "leftFoot", new LuaCSFunction(Lua_BattleRole.get_leftFoot), new LuaCSFunction(Lua_BattleRole.set_leftFoot), true);
		LuaObject.addMember(l, "rightFoot", new LuaCSFunction(Lua_BattleRole.get_rightFoot), new LuaCSFunction(Lua_BattleRole.set_rightFoot), true);
		LuaObject.addMember(l, "weaponPoint1", new LuaCSFunction(Lua_BattleRole.get_weaponPoint1), new LuaCSFunction(Lua_BattleRole.set_weaponPoint1), true);
		LuaObject.addMember(l, "weaponPoint2", new LuaCSFunction(Lua_BattleRole.get_weaponPoint2), new LuaCSFunction(Lua_BattleRole.set_weaponPoint2), true);
		// A null setter leaves render with no write path from Lua. footPoint on the next line is
		// registered the same way.
		LuaObject.addMember(l, "render", new LuaCSFunction(Lua_BattleRole.get_render), null, true);
		LuaObject.addMember(l, "footPoint", new LuaCSFunction(Lua_BattleRole.get_footPoint), null, true);
		// Passing typeof(MonoBehaviour) as the parent lets lookups that miss in this table
		// continue to the MonoBehaviour type. The null first argument means no constructor
		// function is registered.
		LuaObject.createTypeMetatable(l, null, typeof(BattleRole), typeof(MonoBehaviour));
	}
}
