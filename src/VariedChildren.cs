/*
 * Keeps a growing pool of clones of cbase beside it under the same parent and shows exactly as
 * many as SetCount asks for. Clones are never destroyed; extra ones are hidden and reused.
 */
using System.Collections.Generic;
using SLua;
using UnityEngine;

/// <summary>
///  不断地拷贝base 作为子对象直接到孩子数量为止
/// </summary>
[CustomLuaClass]
public class VariedChildren : MonoBehaviour {

    List<ReferGameObjects> children = new List<ReferGameObjects>();

    public ReferGameObjects cbase;
    public virtual void SetCount(int count)
    {
        gameObject.SetActive(count > 0);
        if (count == 0)
        {
            return;
        }
        // The template is hidden before cloning, so it never shows as an item and new clones start
        // inactive until the loop below.
        cbase.gameObject.SetActive(false);
        for (int i = children.Count; i < count; i++)
        {
            // 创建
            var ins = GameObject.Instantiate(cbase.gameObject, cbase.transform.parent, false);
            children.Add(ins.GetComponent<ReferGameObjects>());
        }
        for (int i = 0; i < children.Count; i++)
        {
            children[i].gameObject.SetActive(i < count); // 小孩挂在cbase 的parent 上 
        }
    }

    /// <summary>
    /// Indexes clones only, so i must be below the largest count ever set.
    /// </summary>
    public virtual ReferGameObjects GetItem(int i)
    {
        return children[i];
    }
}
