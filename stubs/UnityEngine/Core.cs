// Stand-in for the Unity engine (UnityEngine): plain types that let the hot assembly run
// without the engine. Drawing, physics, animation and particle play do nothing.
namespace UnityEngine {
    public partial class Object { }
    public partial class GameObject : Object { }
    public partial class Component : Object { }
    public partial class Behaviour : Component { }
    public partial class MonoBehaviour : Behaviour { }
    public partial class Transform : Component { }
    public partial class RectTransform : Transform { }
    public partial struct Vector2 { }
    public partial struct Vector3 { }
    public partial struct Color { }
}
