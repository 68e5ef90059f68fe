/*
 * On its first Awake, adds a TRendererMaskItem to every Renderer under this object, inactive ones
 * included, that has none.
 */
using UnityEngine;
using UnityEngine.Events;

public class TRendererMaskGroup:MonoBehaviour
{
	/// <summary>
	/// Serialized, so once set it also stops the scan in copies that carry this state.
	/// </summary>
	[HideInInspector]
	public bool isInit;

	void Awake()
	{
		if (!isInit)
		{
			isInit = true;
			var curRenders = GetComponentsInChildren<Renderer>(true);

			for (int i=0;i < curRenders.Length;i++)
			{
				if (curRenders[i].gameObject.GetComponent<TRendererMaskItem>() == null)
				{
					curRenders[i].gameObject.AddComponent<TRendererMaskItem>();
				}
			}
		}
	}
}
