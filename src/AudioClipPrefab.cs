using UnityEngine;

/// <summary>
/// A prefab holding clips that AudioManager.AddClips registers by name.
/// </summary>
public class AudioClipPrefab : MonoBehaviour
{
    public AudioClip[] audioClips = new AudioClip[0];
}
