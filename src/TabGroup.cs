/*
 * Collects the TabBtn of every active child at Init and wires each child's TButton click to select
 * that tab, after the optional preCheckEvent. Selecting runs SelectFunc, which updates all buttons
 * and, when ctrlPage is set, the matching pages, then reports the index through onTabBtn. Tab
 * indices are 1-based. ReInit rebuilds the list after children change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SLua;

/// <summary>
/// 通常而言TabGroup在Awake中使用init,然后createtab
/// 在其他的情况下，如luatab中，prefab的Awake在createinstantiate之后调用，
/// 导致TabBtns的组件无法被找到，他们间的执行顺序变了
/// </summary>
[CustomLuaClass]
public class TabGroup : MonoBehaviour
{
	public Action<int> onTabBtn;

    public Func<int, bool> preCheckEvent;

    //子tab按钮
    List<TabBtn> childRefs;

    //自动页面显示控制
	public GameObject[] pages = new GameObject[0];

	public bool ctrlPage = false;

	private bool isInit = false;

    private int _index = 0;

	/// <summary>
	/// Tab indices are 1-based, bounded by the shown tabs in childRefs.
	/// </summary>
	public int curIdx
	{
		set
		{
			Init();
			if (value<1 || value>childRefs.Count)
			{
				return;
			}
			_index = value;
			SelectFunc(_index);
		}
		get
		{
			return _index;
		}
	}

	void Awake()
	{
		Init();
	}

	public void ReInit()
	{
		isInit = false;
		Init();
    }

    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
        }
        else
        {
            return;
        }

        childRefs = new List<TabBtn>();
        //遍历所有tabbtn
        for (int i = 1; i <= transform.childCount; ++i)
        {
            GameObject subGameObj = transform.GetChild(i - 1).gameObject;

            // Only active children count: with A active, B inactive and C active, A is tab 1 and C
            // is tab 2. Each one needs TabBtn and TButton.
            if (subGameObj.activeSelf)
            {
                var btnCom = subGameObj.GetComponent<TabBtn>();
                childRefs.Add(btnCom);

                var com = subGameObj.GetComponent<TButton>();
                // Clearing first keeps ReInit from binding a second handler.
                com.onClick.RemoveAllListeners();

                // Copied on each pass so every handler keeps its own index.
                int tabIndex = childRefs.Count;
                com.onClick.AddListener(
                    () =>
                    {
                        if (preCheckEvent!=null && !preCheckEvent(tabIndex))
                        {
                            return;
                        }
                        curIdx = tabIndex;
                    }
                );
            }
        }

		// With no active children the setter rejects 1 and nothing is selected.
		curIdx = 1;
	}

    /// <summary>
    /// Updates only the button states and the index; pages and onTabBtn are left alone.
    /// </summary>
    public void ShowItem(int index)
    {
		Init();
        for (int i =1;i<=childRefs.Count;i++)
        {
            childRefs[i - 1].SetSelect(i == index);
        }
		_index = index;
	}

	public TabBtn GetTabBtn(int index)
	{
		Init();
		return childRefs[index-1];
	}

	void SelectFunc(int idx)
	{
		Init();
		// 需要在点击有效的情况下 reset，否则开启新活动后会出现可点击的情况
		for (int i = 1; i <= childRefs.Count; i++)
		{
			// tab页面开关
			if (ctrlPage)
			{
				// pages needs at least as many entries as there are active tabs.
				pages[i- 1].gameObject.SetActive(i == idx);
			}
			// tab按钮状态开关
			childRefs[i - 1].SetSelect(i == idx);
		}
		if (onTabBtn!=null)
		{
			onTabBtn(idx);
		}
	}
}
