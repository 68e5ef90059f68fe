// Stand-in for the Spine runtime (Spine.AnimationState): the time scale the project sets and the animation time it gives.
namespace Spine
{
    public class AnimationState
    {
        public float TimeScale { get; set; } = 1f;
        public float Time { get; private set; }

        public void Update(float delta)
        {
            Time += delta * TimeScale;
        }
    }
}
