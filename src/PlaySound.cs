/// This script attaches itself to the button and plays the UI click sound when the button is clicked on.

using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[SLua.CustomLuaClass]
public class PlaySound :MonoBehaviour, IPointerClickHandler, IPointerDownHandler
{
	/// <summary>
	/// Picks the event that plays audioClip; Play() plays it no matter which trigger is chosen.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnEnable,
		OnDisable,
		OnDown
	}
	public string audioClipFilter = "";
	/// <summary>
	/// Clip name looked up through AudioManager.GetAudioClip, so the preName-prefixed version wins
	/// if it exists.
	/// </summary>
	public string audioClip = "sd_btn_common_small";
	public string audioClipDisabledFilter = "";
	public string audioClipDisabled = "";
	[Range(0,1)]
	public float volume = 1;
	private bool shouldDispatch = true;
	public PlaySound.Trigger trigger;
	private Button btn;
	void Awake()
	{
		btn = GetComponent<Button>();
		// The result includes this component, so more than one entry means another click handler
		// sits on this object, and events are then not passed up to the parents.
		var comp = gameObject.GetComponents<IPointerClickHandler>();
		if(comp.Length > 1)
		{
			shouldDispatch = false;
		}
	}
	
	// Play the specified audio on the single emitter.
	void PlayEffect ( string clipname ) 
	{
		AudioManager.instance.PlayEffect(clipname,volume);	
	}
	
	void OnEnable() 
	{
		// Unity's object test fails when the manager is missing or destroyed, so no sound plays
		// and nothing throws.
		if(trigger == Trigger.OnEnable && AudioManager.instance)
		{
			PlayEffect(this.audioClip);
		}
		
	}
	void OnDisable() 
	{
		if(trigger == Trigger.OnDisable && AudioManager.instance)
		{
			PlayEffect(this.audioClip);
		}
	}

	public void Play()
	{
		if(AudioManager.instance)
		{
			PlayEffect(this.audioClip);
		}
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if(trigger == Trigger.OnClick && AudioManager.instance)
		{
			// The disabled clip is used only when it is set and the button is not interactable;
			// otherwise audioClip plays.
			if(null != btn && !string.IsNullOrEmpty(audioClipDisabled) && !btn.interactable)
			{
				PlayEffect(this.audioClipDisabled);
			}
			else
			{
				PlayEffect(this.audioClip);
			}
		}
		if(transform.parent != null && shouldDispatch==true)
		{
			// The search starts at the parent, so the nearest click handler above this object also
			// gets the event.
			var execute = transform.parent.GetComponentInParent<IPointerClickHandler>();
			if(execute != null)
			{
				execute.OnPointerClick(eventData);
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if(trigger == Trigger.OnDown && AudioManager.instance)
		{
			PlayEffect(this.audioClip);
		}
		if(transform.parent != null && shouldDispatch==true)
		{
			var execute = transform.parent.GetComponentInParent<IPointerDownHandler>();
			if(execute != null)
			{
				execute.OnPointerDown(eventData);
			}
		}
	}
}
