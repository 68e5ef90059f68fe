// Stand-in for the Spine Unity runtime (Spine.Unity.SkeletonGraphic): a UI graphic whose animation state plays each frame.
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();

        void Update()
        {
            AnimationState.Update(UnityEngine.Time.deltaTime);
        }
    }
}
