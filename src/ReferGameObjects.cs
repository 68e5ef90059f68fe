using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// References set on the prefab, looked up by the name of the object each one sits on.
/// </summary>
public class ReferGameObjects : MonoBehaviour
{
    public Object[] monos = new Object[0];

    /// <summary>
    /// Set once TGUIUtils.Destroy_ReferGameObject has run.
    /// </summary>
    [System.NonSerialized]
    public bool isDestroyed;

    Dictionary<string, Object> nameMap;
    Object[] mappedMonos;

    protected void Awake()
    {
        BuildMap();
    }

    void BuildMap()
    {
        nameMap = new Dictionary<string, Object>();
        mappedMonos = monos;
        if (monos == null)
        {
            return;
        }
        // The first reference with a given name wins.
        for (int i = 0; i < monos.Length; ++i)
        {
            if (monos[i] != null && !nameMap.ContainsKey(monos[i].name))
            {
                nameMap.Add(monos[i].name, monos[i]);
            }
        }
    }

    /// <summary>
    /// The reference whose object has this name, or null. The map is built again when monos is
    /// replaced, or when a subclass's Awake did not build it.
    /// </summary>
    public Object Get(string name)
    {
        if (nameMap == null || mappedMonos != monos)
        {
            BuildMap();
        }
        Object obj;
        nameMap.TryGetValue(name, out obj);
        return obj;
    }

    public void Destroy()
    {
        TGUIUtils.Destroy_ReferGameObject(this);
        nameMap = null;
    }
}
