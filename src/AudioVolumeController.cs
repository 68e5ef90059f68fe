/*
 * Holds two volume multipliers, both 1 by default, that AudioManager multiplies into its effect
 * and music volumes.
 */
using UnityEngine;

public class AudioVolumeController : MonoBehaviour {
    public float effectVolume = 1;
    public float musicVolume = 1;
}
