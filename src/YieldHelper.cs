using UnityEngine;

/// <summary>
/// A persistent behaviour that runs coroutines for objects that may be inactive or destroyed.
/// </summary>
public class YieldHelper : MonoBehaviour, ISington
{
    public static YieldHelper instance { get { return SingtonMng.GetMono<YieldHelper>(); } }

    public void SingtonInit()
    {
    }
}
