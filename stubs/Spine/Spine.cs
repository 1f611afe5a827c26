// Stand-in for the Spine runtime (Spine, Spine.Unity): skeletons are not posed or drawn. Setting
// an animation records its name in the track entry it gives and does nothing else.
using UnityEngine;
using UnityEngine.UI;

namespace Spine {
    public partial class AnimationState {
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
            return new TrackEntry { Animation = new SkeletonClip { Name = animationName } };
        }
    }

    public partial class TrackEntry {
        public SkeletonClip Animation { get; internal set; }
        public float TrackTime { get; set; }
        public float Alpha { get; set; } = 1;
    }

    // An animation of a skeleton, by name; the art is absent, so it lasts no time.
    public partial class SkeletonClip {
        public string Name { get; internal set; }
        public float Duration { get { return 0; } }
    }

    public partial class Skeleton {
        public Color color { get; private set; } = Color.white;
        public void SetColor(Color color) { this.color = color; }
    }
}

namespace Spine.Unity {
    public partial class SkeletonGraphic : MaskableGraphic {
        public AnimationState AnimationState { get; } = new AnimationState();
        public bool freeze { get; set; }
    }

    public partial class SkeletonAnimation : MonoBehaviour {
        public AnimationState state { get; } = new AnimationState();
        public Skeleton skeleton { get; } = new Skeleton();
    }
}
