/*
 * Holds inspector-set points for a right turn and an upward turn (a start, three middle points and
 * an end for each), plus flags for which variants show.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class BattleHookBlock : MonoBehaviour {

    public Vector3 turnRightStart;
    public Vector3 turnRight0;
    public Vector3 turnRight1;
    public Vector3 turnRight2;
    public Vector3 turnRightEnd;

    public Vector3 turnUpStart;
    public Vector3 turnUp0;
    public Vector3 turnUp1;
    public Vector3 turnUp2;
    public Vector3 turnUpEnd;

    public bool showUp = true;
    public bool showRight = true;
    public bool showNormal = true;

}
