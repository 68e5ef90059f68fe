/*
 * A scene singleton that applies numbered TTextStyle and TTextStyleColor presets to TText
 * components. Awake registers the instance. Every static call does nothing, or returns white, when
 * no live instance exists. Valid ids start at 1, so slot 0 of each list is never used.
 */
using System.Collections.Generic;
using UnityEngine;
using SLua;
/// <summary>
/// 专用于TText
/// 文本风格适用于常用样式的统一
/// </summary>
[CustomLuaClass]
public class TTextStyleManager : MonoBehaviour
{
	//样式列表
	public List<TTextStyle> styles;
	//颜色
	public List<TTextStyleColor> colors;
	public static TTextStyleManager instance
	{
		get
		{
			return _instance;
		}
	}
	public static void SetStyle(int id, TText com)
	{
		// Unity's bool test treats a destroyed instance as missing.
		if(!instance)
        {
            return;
        }
		// With five styles only ids 1 to 4 pass; any other id, or a null slot, is logged and
		// ignored.
		if (id < 1 || id >= instance.styles.Count || instance.styles[id] == null)
		{
			Debug.LogFormat("没有这个Text Style {0}了，请修改代码重新设置。", id);
			return;
		}
		//设置样式
		instance.styles[id].ApplyStyle(com);
		// Records the id and marks the text dirty so it rebuilds with the new settings.
		com.fontStyleID = id;
		com.SetAllDirty();
	}

	public static void SetColor(int id, TText com)
	{
		if(!instance)
        {
            return;
        }
		if (id < 1 || id >= instance.colors.Count || instance.colors[id] == null)
		{
			Debug.LogErrorFormat("没有这个Color Style {0}了，请修改代码重新设置。", id);
			return;
		}

		//设置颜色
		instance.colors[id].ApplyStyle(com);
		com.SetAllDirty();
	}

	public static Color GetColor(int id)
	{
		if(!instance)
        {
            return Color.white;
        }
		if (id < 1 || id >= instance.colors.Count || instance.colors[id] == null)
		{
			Debug.LogFormat("没有这个Color Style {0}了", id);
			return Color.white;
		}
        // Returns only the flat color, not the gradient.
        return instance.colors[id].color;
	}

	public static Color GetStyleColor(int id)
	{
		return GetColor(id);
	}

    void Awake()
    {
        _instance = this;
    }

    void Destroy()
    {
        _instance = null;
    }

    static private TTextStyleManager _instance = null;
}
