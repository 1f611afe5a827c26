// Stand-in for the Unity engine (UnityEngine): plain types that let the hot assembly run
// without the engine. Objects form a real Transform tree and keep their components; drawing,
// physics, animation and particle play do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public partial class Object {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value ?? ""; } }
        /// <summary>
        /// Taken from the runtime's identity hash, which two live objects can share, unlike Unity,
        /// whose instance ids are unique.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // A destroyed object compares equal to null, as the engine's objects do.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return GetInstanceID(); }

        /// <summary>
        /// The object goes at once, unlike Unity, where Destroy waits until the end of the current
        /// frame and only DestroyImmediate acts at once.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }
        public static void DestroyImmediate(Object obj) {
            if (IsNull(obj)) return;
            // Destroying a Transform here takes its whole object with it, unlike Unity, which
            // refuses to destroy a Transform.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform t) t.gameObject.DestroyTree();
            else if (obj is Component c) { c.destroyed = true; c.gameObject?.components.Remove(c); }
            else obj.destroyed = true;
        }

        // Copies: a GameObject (or a component's GameObject) with its whole tree and components;
        // references between members of the copied tree point at the copies, lists of objects
        // are the copy's own, and listeners added at run time are not copied.
        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)CloneObject(original, parent); }
        /// <summary>
        /// The flag is ignored: the copy keeps its local values under the parent, as Unity does for
        /// false, while Unity keeps the world position for true.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)CloneObject(original, parent); }

        static Object CloneObject(Object original, Transform parent) {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = src.CloneTree(map);
            clone.name = src.name + "(Clone)";
            // Every field is carried over, private and unserialized ones too, unlike Unity, whose
            // copy keeps serialized fields and leaves the others at their defaults.
            foreach (var v in map.Values) if (v is Component c && !(c is Transform)) RemapFields(c, map);
            if (parent != null) clone.transform.SetParent(parent, false);
            return original is GameObject ? clone : (Object)map[original];
        }

        static void RemapFields(Component c, Dictionary<object, object> map) {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    if (map.TryGetValue(v, out var m)) f.SetValue(c, m);
                    else if (v is Events.UnityEventBase e) f.SetValue(c, e.Copy());
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) { var x = na.GetValue(i); if (x != null && map.TryGetValue(x, out var mx)) na.SetValue(mx, i); }
                        f.SetValue(c, na);
                    } else if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0])) {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var x in l) nl.Add(x != null && map.TryGetValue(x, out var mx) ? mx : x);
                        f.SetValue(c, nl);
                    }
                }
            }
        }
    }

    public partial class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        readonly RectTransform _transform;
        bool _active = true;
        // Set on an object that stands for missing art (a prefab loaded by path): a lookup of a
        // child or component on it that finds nothing makes an empty one there.
        internal bool placeholder;
        // Set on a loaded asset, which is not part of the scene.
        internal bool asset;
        static readonly List<WeakReference<GameObject>> all = new List<WeakReference<GameObject>>();
        static int pruneAt = 1024;
        // The scene holds its root objects (not loaded assets) until they are destroyed; the
        // others live as long as their root.
        internal static readonly HashSet<GameObject> roots = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) {
            this.name = name;
            _transform = new RectTransform();
            _transform.Attach(this);
            components.Add(_transform);
            if (all.Count >= pruneAt) { Prune(); pruneAt = Math.Max(1024, all.Count * 2); }
            all.Add(new WeakReference<GameObject>(this));
            roots.Add(this);
        }
        static void Prune() { all.RemoveAll(w => !w.TryGetTarget(out var g) || g.destroyed); roots.RemoveWhere(g => g.asset || g.destroyed); }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy {
            get { for (Transform t = _transform; t != null; t = t.parent) if (!t.gameObject._active) return false; return true; }
        }
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called on the object's behaviours,
        /// unlike Unity, which calls them.
        /// </summary>
        public void SetActive(bool value) { _active = value; }

        /// <summary>
        /// Awake runs here even on an inactive object, where Unity waits until the object becomes
        /// active, and OnEnable and Start are never called.
        /// </summary>
        public Component AddComponent(Type type) {
            if (typeof(Transform).IsAssignableFrom(type)) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            // As the engine does, a behaviour added to an object wakes at once, by the Awake of its type or the nearest base type.
            if (c is MonoBehaviour)
                for (Type t = type; t != null; t = t.BaseType)
                    if (t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) is MethodInfo awake) { awake.Invoke(c, null); break; }
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // On a placeholder an abstract type is made as the first concrete type of its assembly that derives from it.
        public Component GetComponent(Type type) {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            // On a placeholder a missing component is added and returned, where Unity gives null.
            if (placeholder && !type.IsInterface && typeof(Component).IsAssignableFrom(type)) {
                var made = type.IsAbstract ? Array.Find(type.Assembly.GetTypes(), t => !t.IsAbstract && type.IsAssignableFrom(t)) : type;
                if (made != null) return AddComponent(made);
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) {
            foreach (var go in Walk(includeInactive)) foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
            return placeholder ? GetComponent(type) : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var l = new List<T>();
            foreach (var go in Walk(includeInactive)) foreach (var c in go.components) if (c is T t) l.Add(t);
            return l.ToArray();
        }
        public T GetComponentInParent<T>() {
            for (Transform t = _transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components) if (c is T r) return r;
            return default(T);
        }

        // This object and its descendants, depth first; inactive branches only when asked.
        internal IEnumerable<GameObject> Walk(bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) yield break;
            var stack = new Stack<GameObject>();
            stack.Push(this);
            while (stack.Count > 0) {
                var go = stack.Pop();
                yield return go;
                var ch = go._transform.children;
                for (int i = ch.Count - 1; i >= 0; i--) if (includeInactive || ch[i].gameObject._active) stack.Push(ch[i].gameObject);
            }
        }

        internal void DestroyTree() {
            _transform.SetParent(null);
            roots.Remove(this);
            foreach (var go in new List<GameObject>(Walk(true))) {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
        }

        internal GameObject CloneTree(Dictionary<object, object> map) {
            var go = new GameObject(name) { _active = _active, layer = layer, placeholder = placeholder };
            map[this] = go;
            map[_transform] = go._transform;
            go._transform.CopyValues(_transform);
            foreach (var c in components) {
                if (c is Transform) continue;
                var cc = (Component)c.MemberwiseCloneComponent();
                cc.Attach(go);
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var ch in _transform.children) {
                var cg = ch.gameObject.CloneTree(map);
                cg._transform.SetParent(go._transform, false);
            }
            return go;
        }

        // The scene is every live object that is not a loaded asset. A name finds an active
        // object of that name anywhere; a path ("Canvas/UIRoot/x") starts at a root object.
        public static GameObject Find(string name) {
            Prune();
            var parts = name.Split(new[] { '/' }, 2);
            foreach (var w in all.ToArray()) {
                if (!w.TryGetTarget(out var g) || g.asset || !g.activeInHierarchy) continue;
                if (parts.Length == 1) { if (g.name == name) return g; continue; }
                if (g._transform.parent != null || g.name != parts[0]) continue;
                var t = g._transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public partial class Component : Object {
        GameObject _gameObject;
        internal void Attach(GameObject go) { _gameObject = go; }
        internal object MemberwiseCloneComponent() { return MemberwiseClone(); }

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?.transform; } }
        public override string name { get { return _gameObject != null ? _gameObject.name : base.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return _gameObject.GetComponentInChildren(type, includeInactive); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
    }

    public partial class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public partial class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(IEnumerator routine) { Coroutine.StopRoutine(this, routine); }
        public void StopAllCoroutines() { Coroutine.StopAll(this); }
    }

    public partial class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        Vector3 _localPosition, _localScale = Vector3.one;
        Quaternion _localRotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return children.Count; } }
        // On a blank placeholder the missing children up to the index are made, as a path lookup makes its steps.
        public Transform GetChild(int index) {
            while (gameObject.placeholder && index >= children.Count) new GameObject(children.Count.ToString()) { placeholder = true }.transform.SetParent(this, false);
            return children[index];
        }
        /// <summary>
        /// The loop walks a copy of the child list, so children moved during it are still visited,
        /// unlike Unity, whose enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays) {
            if (p == this) return;
            Vector3 wp = position;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (p == null) GameObject.roots.Add(gameObject); else GameObject.roots.Remove(gameObject);
            // Only the world position is kept; rotation and scale stay local, unlike Unity, which
            // keeps all three when the world position stays.
            if (worldPositionStays) position = wp;
        }
        public int GetSiblingIndex() { return _parent != null ? _parent.children.IndexOf(this) : 0; }
        public void SetSiblingIndex(int index) {
            if (_parent == null) return;
            var l = _parent.children;
            l.Remove(this);
            l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { if (_parent != null) SetSiblingIndex(_parent.children.Count); }

        // Path lookup ("a/b/c") among descendants; on a blank placeholder a missing step is made.
        public Transform Find(string path) {
            Transform t = this;
            foreach (var part in path.Split('/')) {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) {
                    if (!gameObject.placeholder) return null;
                    var go = new GameObject(part) { placeholder = true };
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

        public Vector3 position {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 TransformPoint(Vector3 p) {
            var w = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
            return _parent == null ? w : _parent.TransformPoint(w);
        }
        public Vector3 InverseTransformPoint(Vector3 p) {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            var l = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(Div(l.x, _localScale.x), Div(l.y, _localScale.y), Div(l.z, _localScale.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        internal virtual void CopyValues(Transform src) {
            _localPosition = src._localPosition; _localScale = src._localScale; _localRotation = src._localRotation;
        }
    }

    public partial class RectTransform : Transform {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        Vector2 _anchorMin = new Vector2(0.5f, 0.5f), _anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 _sizeDelta = new Vector2(100, 100), _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get { return _anchorMin; } set { _anchorMin = value; } }
        public Vector2 anchorMax { get { return _anchorMax; } set { _anchorMax = value; } }
        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
        public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }
        /// <summary>
        /// Taken as the local position, unlike Unity, which measures it from the anchors' reference
        /// point, so the two differ when the anchors are not at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Vector2 offsetMin {
            get { return anchoredPosition - _sizeDelta * _pivot; }
            set { var d = value - offsetMin; _sizeDelta -= d; anchoredPosition += d * (Vector2.one - _pivot); }
        }
        public Vector2 offsetMax {
            get { return anchoredPosition + _sizeDelta * (Vector2.one - _pivot); }
            set { var d = value - offsetMax; _sizeDelta += d; anchoredPosition += d * _pivot; }
        }
        // The size of the parent stretches the rect between its anchors.
        Vector2 ParentSize { get { return (parent as RectTransform)?.rect.size ?? Vector2.zero; } }
        public Rect rect {
            get {
                var size = _sizeDelta + (_anchorMax - _anchorMin) * ParentSize;
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size) {
            var s = _sizeDelta;
            s[(int)axis] = size - (_anchorMax[(int)axis] - _anchorMin[(int)axis]) * ParentSize[(int)axis];
            _sizeDelta = s;
        }

        internal override void CopyValues(Transform src) {
            base.CopyValues(src);
            if (src is RectTransform r) { _anchorMin = r._anchorMin; _anchorMax = r._anchorMax; _sizeDelta = r._sizeDelta; _pivot = r._pivot; }
        }
    }
}
