using UnityEngine;
using System;
using System.Collections;
using SLua;

/// <summary>
/// Makes a copy of the effect prefab refer under itself, delay seconds after it starts, then calls
/// createEvent. With isForceLayer the copy's whole tree is put on layerName.
/// </summary>
[CustomLuaClass]
public class EffectReference : MonoBehaviour
{
    public GameObject refer;
    public GameObject _instance;
    public Action createEvent;
    public float delay;
    public bool isForceLayer;
    public string layerName;

    public GameObject instance
    {
        get { return _instance; }
    }

    public Animator[] childrenAnimator
    {
        get { return _instance ? _instance.GetComponentsInChildren<Animator>(true) : null; }
    }

    public Animation[] childrenAnimation
    {
        get { return _instance ? _instance.GetComponentsInChildren<Animation>(true) : null; }
    }

    void Start()
    {
        StartCoroutine(Create());
    }

    IEnumerator Create()
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        if (refer == null || _instance)
        {
            yield break;
        }
        _instance = Instantiate(refer, transform, false);
        _instance.SetActive(true);
        if (isForceLayer)
        {
            LuaHelper.SetLayer(_instance.transform, layerName);
        }
        if (createEvent != null)
        {
            createEvent();
        }
    }

    /// <summary>
    /// Shows or hides the children of the copy.
    /// </summary>
    public void SetChildrenActive(bool active)
    {
        if (!_instance)
        {
            return;
        }
        var t = _instance.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.SetActive(active);
        }
    }
}
