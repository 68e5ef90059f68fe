/*
 * Timeline clip base holding an action name and an overridable text export step.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Playables;

public abstract class TimelineActionBase : PlayableAsset
{
    [HideInInspector]
    public string actionName = "";

    public virtual void export(StringBuilder sb){}
}
