/*
 * Applies the clip's blur amount to the assigned MotionBlur while the clip plays and sets it to
 * 0.23 when it pauses; both steps are skipped when no blur is assigned.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityStandardAssets.ImageEffects;

// A behaviour that is attached to a playable
public class TimelineMotionBlurBehaviour : PlayableBehaviour
{
    public float value;

    public MotionBlur blur;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        if (null != blur)
        {
            blur.blurAmount = value;
        }
    }

    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        if (null != blur)
        {
            blur.blurAmount = 0.23f;
        }
    }
}
