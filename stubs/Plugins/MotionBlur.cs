// Stand-in for Unity's standard assets image effect (UnityStandardAssets.ImageEffects.MotionBlur): keeps its blur amount.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour
    {
        public float blurAmount;
    }
}
