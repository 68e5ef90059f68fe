/*
 * Exposes a finishedCallBack that FinishCallback invokes with this component; an unset callback is
 * skipped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SLua;

[CustomLuaClass]
[ExecuteInEditMode]
public class UnityAnimation:MonoBehaviour
{
	public Action<UnityAnimation> finishedCallBack;

	public void FinishCallback()
	{
		if (finishedCallBack != null)
		{
			finishedCallBack(this);
		}
	}
}
