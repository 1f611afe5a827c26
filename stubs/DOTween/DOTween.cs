// Stand-in for DOTween (DG.Tweening): there is no motion. A tween sets its end value as soon as
// it is made, and its OnComplete/OnUpdate and a sequence's callbacks run as soon as they are given.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public delegate void TweenCallback();
    public delegate void DOSetter<in T>(T value);

    public enum Ease { Linear, InQuad, OutQuad, OutSine, OutQuint, OutBack, InOutBack }
    public enum LoopType { Yoyo }
    public enum RotateMode { Fast }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }

    // A tween that has already reached its end; it stays alive (Kill ends it) but never plays.
    public abstract partial class Tween {
        internal bool killed;

        internal void Run(TweenCallback callback) { if (!killed && callback != null) callback(); }
    }

    public sealed partial class Tweener : Tween { }
    public sealed partial class Sequence : Tween { }

    public static partial class DOTween {
        public static Sequence Sequence() { return new Sequence(); }
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) {
            setter(endValue);
            return new Tweener();
        }
        // Nothing is playing, so nothing is killed or paused.
        public static int Kill(object targetOrId, bool complete = false) { return 0; }
        public static int Pause(object targetOrId) { return 0; }
    }

    // Settings and callbacks, given to a tween or a sequence.
    public static partial class TweenSettings {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.Run(action); return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.Run(action); return t; }

        public static Sequence Append(this Sequence s, Tween t) { return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Run(callback); return s; }
    }

    // Control of a tween that has already ended.
    public static partial class TweenControl {
        public static T Play<T>(this T t) where T : Tween { return t; }
        public static T Pause<T>(this T t) where T : Tween { return t; }
        public static void Kill(this Tween t, bool complete = false) { t.killed = true; }
        public static bool IsPlaying(this Tween t) { return false; }
        public static bool IsActive(this Tween t) { return t != null && !t.killed; }
    }

    // The DO... shortcuts on engine objects: each sets the end value at once.
    public static partial class TweenShortcuts {
        public static Tweener DOFade(this Graphic target, float endValue, float duration) {
            var c = target.color; c.a = endValue; target.color = c;
            return new Tweener();
        }
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
            target.alpha = endValue;
            return new Tweener();
        }
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) {
            target.color = endValue;
            return new Tweener();
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            target.localScale = endValue;
            return new Tweener();
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration) {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) {
            var s = target.localScale; s.x = endValue; target.localScale = s;
            return new Tweener();
        }
        // A punch goes out and comes back: the scale ends where it began.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) {
            return new Tweener();
        }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
            target.position = endValue;
            return new Tweener();
        }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
            var p = target.position; p.y = endValue; target.position = p;
            return new Tweener();
        }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            target.localEulerAngles = endValue;
            return new Tweener();
        }
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode) {
            if (path.Length > 0) target.localPosition = path[path.Length - 1];
            return new Tweener();
        }
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) {
            target.anchoredPosition = endValue;
            return new Tweener();
        }
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) {
            target.sizeDelta = endValue;
            return new Tweener();
        }
        // Every tween has ended already: nothing is left to kill.
        public static int DOKill(this Component target, bool complete = false) { return 0; }
    }
}
