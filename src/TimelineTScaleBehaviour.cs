/*
 * Empty playable behaviour, so time-scale clips do nothing during timeline playback.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimelineTScaleBehaviour : PlayableBehaviour
{

}
