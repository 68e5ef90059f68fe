/*
 * Starts a camera shake when its clip begins playing and stops it when the clip pauses. This
 * happens in play mode only, and only when a ShakeAnimation is assigned.
 */
using UnityEngine;
using UnityEngine.Playables;

// A behaviour that is attached to a playable
public class TimelineShakeBehaviour : PlayableBehaviour
{
    public float value;
    public int mode = 0;

    public ShakeAnimation shakeAnim;

    public LineAnimation lineAnim;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        if (!Application.isPlaying) { return; }
        if (null != shakeAnim)
        {
            switch (mode)
            {
                // Mode 0 gives the smaller shake range; mode 1 shakes harder and also plays the
                // line animation on unscaled time.
                case 0:
                    shakeAnim.shakeRange = 0.02f;
                    shakeAnim.shakeRate = 0.033f;
                    shakeAnim.Play();
                    break;
                case 1:
                    shakeAnim.shakeRange = 0.1f;
                    shakeAnim.shakeRate = 0.033f;
                    shakeAnim.Play();
                    lineAnim.unScaleTimeScale = true;
                    lineAnim.Play(0);
                    break;
                default:
                    break;
            }
        }
    }

    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        if (!Application.isPlaying) { return; }
        if (null != shakeAnim)
        {
            // Both animations are stopped whatever the mode, so lineAnim must be assigned whenever
            // shakeAnim is.
            shakeAnim.Stop();
            lineAnim.Stop(0);
        }
    }
}
