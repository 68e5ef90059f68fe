/*
 * In play mode, moves the camera or battle roles each frame by the clip's curve, interpolating
 * from starPos to endPos and mirroring x by the attacker's facing. Only the change since the
 * previous frame is added, so movement from other sources is kept.
 */
using UnityEngine;
using UnityEngine.Playables;

// A behaviour that is attached to a playable
public class TimelineMoveBehaviour : PlayableBehaviour
{
    public BattleRole atkRole;
    public BattleRole defRole;

    public Camera camera;

    public AnimationCurve curve;

    public float distance = 1.5f;

    public bool ignoreBlock;

    public int mode;

    public Vector3 starPos;

    public Vector3 endPos;

    private Vector3 atkStartPos;
    private Vector3 defStartPos;
    private Vector3 cameraStartPos;

    public bool moveToTarget;
    private Vector3 moveDistance;
    Vector3 lastDeltaPosition = Vector3.zero;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {

    }

    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        if (!Application.isPlaying || null == atkRole) { return; }
        if (curve == null || cur <= 0) { return; }
        // On pause the curve is evaluated at its end, so the move finishes at the full offset even
        // if the last frame fell short; this is skipped when no frame produced a positive value.
        cur = curve.Evaluate(1);
        move(cur);
    }

    float cur;

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        if (!Application.isPlaying || null == atkRole) { return; }
        if (curve == null) { return; }
        cur = curve.Evaluate((float)(playable.GetTime() / playable.GetDuration()));
        move(cur);
    }

    void move(float cur)
    {
        var pos = starPos + (endPos - starPos) * cur;
        pos.x *= atkRole.dir.x;
        
        // lastDeltaPosition starts at zero, so the first delta includes starPos itself; e.g. start
        // (0,0,0), end (2,0,0), facing -1 and curve 0.5 give a delta of (-1,0,0).
        var delta = pos - lastDeltaPosition;
        lastDeltaPosition = pos;

        if (mode == 0)
        {
            camera.transform.localPosition = camera.transform.localPosition + delta;
        }
        else
        {
            if (mode % 2 == 1 && null != atkRole)
            {
                atkRole.transform.position = atkRole.transform.position + delta;
            }
            if (mode / 2 >= 1 && null != defRole)
            {
                defRole.transform.position = defRole.transform.position + delta;
            }
        }
    }

    public void attack()
    {

    }
}
