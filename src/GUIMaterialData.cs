/*
 * Holds a material, the string id that TPixelMask counts it under, and a list of child objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一个唯一的Material描述数据
/// 配置，材质Texture值，遮罩相关
/// </summary>
public class GUIMaterialData
{
	public List<GameObject> children = new List<GameObject>();

	public string id;

	public Material mat;
}
