/*
 * Keeps a reference to the AudioSource on this object, looking it up in Awake when none was
 * assigned.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourcePrefab:MonoBehaviour
{
	public AudioSource audioSource;
	void Awake()
	{
		if(audioSource==null)
		{
			audioSource = GetComponent<AudioSource>();
		}
	}
	void OnDestroy()
	{
	}
}
