/*
 * Sets a random local rotation once on Start, each axis drawn from its min..max range. With both
 * limits at zero the rotation stays zero.
 */
using UnityEngine;

/// <summary>
/// 工程里随处引用了EffectRandomRotation...可以直接用这个脚本
/// </summary>
public class EffectRandomRotation : MonoBehaviour
{
    public Vector3 min = Vector3.zero;
    public Vector3 max = Vector3.zero;

    void Start()
    {
        float rx = Random.Range(min.x, max.x);
        float ry = Random.Range(min.y, max.y);
        float rz = Random.Range(min.z, max.z);

        transform.localEulerAngles = new Vector3(rx, ry, rz);
    }
}
