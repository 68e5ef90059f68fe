/*
 * A list whose items are TListCircleDataItem, which uses length in its radius: max(half height,
 * width × length).
 */
using SLua;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 圆列表
/// </summary>
[CustomLuaClass]
public class TCircleList : TList
{
    public float length=2;

    override protected TListDataItem CreateItem(int id, int score, float size)
    {
        return new TListCircleDataItem(id, score, size,this);
    }
}
