// Stand-in for the Unity engine's assets and scene components (UnityEngine): sprites, textures,
// materials, canvases, cameras, animation and particles. They keep what is set on them;
// drawing, animation and particle play do nothing.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed partial class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class HeaderAttribute : Attribute {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) { }
    }
    [AttributeUsage(AttributeTargets.Field)] public partial class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) { }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public partial class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public partial class Texture2D : Texture {
        Color32[] pixels = new Color32[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color32[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        public void Apply() { }
        // Encoded image data is kept as given; no image is decoded.
        public byte[] rawData { get; private set; }
        public bool LoadImage(byte[] data) { rawData = data; return data != null && data.Length > 0; }
        public byte[] EncodeToPNG() { return rawData ?? new byte[0]; }
    }
    public partial class RenderTexture : Texture {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public partial class Sprite : Object {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        public Vector4 border { get; internal set; }
        public float pixelsPerUnit { get; internal set; } = 100;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public partial struct Bounds {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
    }

    public partial class Shader : Object {
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    // Properties set on a material read back.
    public partial class Material : Object {
        readonly System.Collections.Generic.Dictionary<string, object> props = new System.Collections.Generic.Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; props = new System.Collections.Generic.Dictionary<string, object>(source.props); }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { return props.TryGetValue(name, out var v) && v is float f ? f : 0; }
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return props.TryGetValue(name, out var v) && v is Color c ? c : Color.clear; }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public bool HasProperty(string name) { return props.ContainsKey(name); }
        public void EnableKeyword(string k) { props["#" + k] = true; }
        public void DisableKeyword(string k) { props.Remove("#" + k); }
    }

    public partial class Renderer : Component {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public partial class Canvas : Behaviour {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public float scaleFactor { get; set; } = 1;
        public float planeDistance { get; set; } = 100;
        public Canvas rootCanvas { get { return GetComponentInParent<Canvas>(); } }
        public static void ForceUpdateCanvases() { }
    }

    public partial class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public partial class Camera : Behaviour {
        public static Camera main { get; set; }
        public float orthographicSize { get; set; } = 5;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        // With no view to project to, world and screen points are the same.
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
        public Vector3 WorldToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    // Clips play at once to their end: nothing is animated.
    public partial class AnimationState {
        public string name { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1;
        public float length { get; set; }
        public float normalizedTime { get; set; }
        public WrapMode wrapMode { get; set; }
    }
    public partial class AnimationClip : Object {
        public float length { get; set; }
    }
    public partial class Animation : Behaviour, System.Collections.IEnumerable {
        readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return false; } }
        public AnimationState this[string name] {
            get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name }; return s; }
        }
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Stop() { }
        public void Stop(string name) { }
        public void Rewind() { }
        public void Sample() { }
        public bool IsPlaying(string name) { return false; }
        public void CrossFade(string animation) { }
        public int GetClipCount() { return states.Count; }
        public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
    }

    public partial struct AnimatorStateInfo {
        public float normalizedTime { get; set; }
        public float length { get; set; }
        public bool IsName(string name) { return false; }
    }
    // Parameters set read back; states do not advance.
    public partial class Animator : Behaviour {
        readonly System.Collections.Generic.Dictionary<string, object> ps = new System.Collections.Generic.Dictionary<string, object>();
        public float speed { get; set; } = 1;
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void SetTrigger(string name) { ps[name] = true; }
        public void ResetTrigger(string name) { ps.Remove(name); }
        public void SetBool(string name, bool value) { ps[name] = value; }
        public bool GetBool(string name) { return ps.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetInteger(string name, int value) { ps[name] = value; }
        public int GetInteger(string name) { return ps.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { ps[name] = value; }
        public float GetFloat(string name) { return ps.TryGetValue(name, out var v) && v is float f ? f : 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { normalizedTime = 1 }; }
        public void Rebind() { }
        public void Update(float deltaTime) { }
    }

    public partial class ParticleSystemRenderer : Renderer {
        public float lengthScale { get; set; } = 2;
        public float velocityScale { get; set; }
    }

    public partial class ParticleSystem : Component {
        public partial struct MinMaxCurve {
            public float constant { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
        // The module settings of one particle system; copies of the struct share them.
        internal sealed class Settings {
            public bool startSize3D, startRotation3D;
            public MinMaxCurve startSize = 1, startSizeX = 1, startSizeY = 1, startSizeZ = 1, startSpeed = 5;
            public MinMaxCurve startRotation, startRotationX, startRotationY, startRotationZ;
            public readonly System.Collections.Generic.List<Component> colliders = new System.Collections.Generic.List<Component>();
        }
        internal Settings settings = new Settings();
        public partial struct MainModule {
            internal Settings s;
            public bool startSize3D { get { return s.startSize3D; } set { s.startSize3D = value; } }
            public bool startRotation3D { get { return s.startRotation3D; } set { s.startRotation3D = value; } }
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
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { }
        public void Play(bool withChildren) { }
        public void Stop() { }
        public void Stop(bool withChildren) { }
        public void Pause() { }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }
}
