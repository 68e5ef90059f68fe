/*
 * Shows or hides objects according to a global quality level. SetLODLevel stores the level in a
 * static field, sets Unity's shader LOD cap and raises a static event. Each LODCtrl or LODCtrlMono
 * subscribes its OnEnable to that event in Awake, so every live instance re-checks its rule when
 * the level changes as well as when Unity enables it. LODCtrl toggles its whole GameObject, while
 * LODCtrlMono toggles the enabled flag of each behaviour in monos.
 */
using System;
using SLua;
using UnityEngine;

[CustomLuaClass]
public class LODCtrl : MonoBehaviour
{
	public static LODLevel level;

	public static event Action LevelChangedEvent;

	public static void SetLODLevel(LODLevel level)
	{
		// The cap is the level's integer value times 100 plus 200, so a level whose value is 2
		// gives 400.
		Shader.globalMaximumLOD = (int)level * 100 + 200;
		LODCtrl.level = level;

		if (LevelChangedEvent != null)
		{
			LevelChangedEvent();
		}
	}
	#region lod ctrl

	public LODCtrl()
	{

	}
	public LODCtrlType type = LODCtrlType.GreaterEqualThan;

	public LODLevel showLevel = LODLevel.High;

	private bool markAutoHide;

	protected virtual void Awake()
	{
		// The handler stays subscribed while the GameObject is inactive, which is how an object
		// hidden here gets re-checked and shown again.
		LevelChangedEvent += OnEnable;
	}

	protected virtual void OnDestroy()
	{
		LevelChangedEvent -= OnEnable;
	}

	protected virtual void OnEnable()
	{
		bool isEanble = false;

		if (this.type == LODCtrlType.GreaterEqualThan && (int)LODCtrl.level >= (int)this.showLevel)
		{
			isEanble = true;
		}
		else if (this.type == LODCtrlType.Equal && LODCtrl.level == this.showLevel)
		{
			isEanble = true;
		}
		else if (this.type == LODCtrlType.LessEqualThan && (int)LODCtrl.level <= (int)this.showLevel)
		{
			isEanble = true;
		}

		// A failing rule hides the object and sets markAutoHide. That flag lets a later match
		// re-show only what this code hid, and leaves objects turned off elsewhere untouched.
		if (!isEanble)
		{
			this.SetShow(false);
			markAutoHide = true;
			return;
		}

		if (markAutoHide)
		{
			markAutoHide = false;
			this.SetShow(true);
		}
	}

	protected virtual void SetShow(bool show)
	{
		this.gameObject.SetActive(show);
	}
	#endregion
}

public class LODCtrlMono : ReferGameObjects
{
	public LODCtrlMono()
	{

	}
	public LODCtrlType type = LODCtrlType.GreaterEqualThan;

	public LODLevel showLevel = LODLevel.High;

	private bool markAutoHide;

	protected virtual void Awake()
	{
		LODCtrl.LevelChangedEvent += OnEnable;
	}

	protected virtual void OnDestroy()
	{
		LODCtrl.LevelChangedEvent -= OnEnable;
	}

	protected virtual void OnEnable()
	{
		bool isEanble = false;

		if (this.type == LODCtrlType.GreaterEqualThan && (int)LODCtrl.level >= (int)this.showLevel)
		{
			isEanble = true;
		}
		else if (this.type == LODCtrlType.Equal && LODCtrl.level == this.showLevel)
		{
			isEanble = true;
		}
		else if (this.type == LODCtrlType.LessEqualThan && (int)LODCtrl.level <= (int)this.showLevel)
		{
			isEanble = true;
		}

		if (!isEanble)
		{
			this.SetShow(false);
			markAutoHide = true;
			return;
		}

		if (markAutoHide)
		{
			markAutoHide = false;
			this.SetShow(true);
		}
	}

	protected virtual void SetShow(bool show)
	{
		for( int m = 0 ; m < monos.Length; ++m)
		{
			// Entries that are not MonoBehaviour are skipped.
			var mono = monos[m] as MonoBehaviour;
			if (mono != null)
			{
				mono.enabled = show;
			}
		}
	}
}
