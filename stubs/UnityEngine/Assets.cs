// Stand-in for the Unity engine's assets and scene components (UnityEngine): sprites, textures,
// materials, renderers, canvases, cameras, animation and particles. They keep what is set on
// them; drawing and particle play do nothing, and an animation played finishes on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed partial class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    public partial class Texture : Object {
        public int width { get; set; }
        public int height { get; set; }
    }
    public partial class Texture2D : Texture { }

    public partial class Sprite : Object {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot is dropped here, unlike Unity, where the sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public partial class Shader : Object {
        /// <summary>
        /// An id here is the name's string hash, so two names can share one id, unlike Unity, which
        /// gives each property name its own id.
        /// </summary>
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    // Properties set on a material read back.
    public partial class Material : Object {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        Material() { }
        public Material(Shader shader) { this.shader = shader ?? new Shader(); }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); }
        public Shader shader { get; set; } = new Shader();
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetColor(string name, Color value) { props[name] = value; }
        public void SetColor(int nameID, Color value) { props["#id" + nameID] = value; }
        public void EnableKeyword(string keyword) { props["#" + keyword] = true; }
        public void DisableKeyword(string keyword) { props.Remove("#" + keyword); }
        public float GetFloat(string name) { return props.TryGetValue(name, out var v) && v is float f ? f : 0; }
        /// <summary>
        /// True only for a name set on this material through SetFloat or the string SetColor,
        /// unlike Unity, which asks whether the shader has the property.
        /// </summary>
        public bool HasProperty(string name) { return props.ContainsKey(name); }
    }

    public partial class Renderer : Component {
        Material _material;
        public Material material { get { return _material ?? (_material = new Material((Shader)null)); } set { _material = value; } }
        public int sortingOrder { get; set; }
    }
    public partial class MeshRenderer : Renderer { }
    // A trail draws nothing; clearing it does nothing.
    public partial class TrailRenderer : Renderer { public void Clear() { } }

    public partial class Canvas : Behaviour {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public partial class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
    }

    public partial class Camera : Behaviour {
        public static Camera main { get; set; }
        // With no view to project to, world and screen points are the same.
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, new Vector3(0, 0, 1)); }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    // Nothing is animated: a play finishes on the next frame, when the object's AnimationAction
    // hears the clip's end; stop changes nothing.
    public partial class Animation : Behaviour {
        public bool Play() {
            var action = gameObject.components.Find(c => c is global::AnimationAction) as global::AnimationAction;
            action?.StartCoroutine(Finish(action));
            return true;
        }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(); }
        static System.Collections.IEnumerator Finish(global::AnimationAction action) {
            yield return null;
            action.OnShowFinished?.Invoke();
        }
        public void Stop() { }
        public void Rewind() { }
        /// <summary>
        /// Never true, even before the play finishes on the next frame, unlike Unity, which tells
        /// whether the named animation is playing.
        /// </summary>
        public bool IsPlaying(string name) { return false; }
    }

    // Parameters set read back; states do not advance.
    public partial class Animator : Behaviour {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void Play(string stateName) { }
        public void SetInteger(string name, int value) { ints[name] = value; }
    }

    public partial class ParticleSystemRenderer : Renderer {
        public float lengthScale { get; set; } = 2;
    }

    public partial class ParticleSystem : Component {
        public partial struct MinMaxCurve {
            public float constant { get; set; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve { constant = constant }; }
        }
        // The module settings of one particle system; copies of a module struct share them.
        internal sealed class Settings {
            public bool startSize3D, startRotation3D;
            public MinMaxCurve startSize = 1, startSizeX = 1, startSizeY = 1, startSizeZ = 1, startSpeed = 5;
            public MinMaxCurve startRotation, startRotationX, startRotationY, startRotationZ;
            public readonly List<Component> colliders = new List<Component>();
        }
        internal Settings settings = new Settings();
        public partial struct MainModule {
            internal Settings s;
            public bool startSize3D { get { return s.startSize3D; } }
            public bool startRotation3D { get { return s.startRotation3D; } }
            public MinMaxCurve startSize { get { return s.startSize; } set { s.startSize = value; } }
            public MinMaxCurve startSizeX { get { return s.startSizeX; } set { s.startSizeX = value; } }
            public MinMaxCurve startSizeY { get { return s.startSizeY; } set { s.startSizeY = value; } }
            public MinMaxCurve startSizeZ { get { return s.startSizeZ; } set { s.startSizeZ = value; } }
            public MinMaxCurve startSpeed { get { return s.startSpeed; } set { s.startSpeed = value; } }
            public MinMaxCurve startRotation { get { return s.startRotation; } set { s.startRotation = value; } }
            public MinMaxCurve startRotationX { get { return s.startRotationX; } set { s.startRotationX = value; } }
            public MinMaxCurve startRotationY { get { return s.startRotationY; } set { s.startRotationY = value; } }
            public MinMaxCurve startRotationZ { get { return s.startRotationZ; } set { s.startRotationZ = value; } }
        }
        public partial struct TriggerModule {
            internal Settings s;
            public void SetCollider(int index, Component collider) {
                while (s.colliders.Count <= index) s.colliders.Add(null);
                s.colliders[index] = collider;
            }
        }
        public MainModule main { get { return new MainModule { s = settings }; } }
        public TriggerModule trigger { get { return new TriggerModule { s = settings }; } }
        public void Play() { }
        public void Stop() { }
    }
}
