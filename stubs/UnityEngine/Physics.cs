// Stand-in for the Unity engine's input, physics and clipboard (UnityEngine): no pointer moves
// and no collider is ever hit.
namespace UnityEngine {
    public static partial class Input {
        public static Vector3 mousePosition { get; set; }
    }

    public static partial class GUIUtility {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public partial struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public partial struct RaycastHit {
        public Transform transform { get; set; }
        public Vector3 point { get; set; }
    }

    public partial struct LayerMask {
        /// <summary>
        /// Always 0 in this stub; Unity sets one bit for each named layer.
        /// </summary>
        public static int GetMask(params string[] layerNames) { return 0; }
    }

    public partial class Collider2D : Behaviour { }

    public static partial class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
    }

    public static partial class Physics2D {
        public static Collider2D OverlapPoint(Vector2 point) { return null; }
    }
}
