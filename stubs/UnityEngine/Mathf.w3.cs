// Stand-in for the engine's math helpers: the least of several values.
namespace UnityEngine {
    public static partial class Mathf {
        public static int Min(params int[] values) {
            int min = values.Length > 0 ? values[0] : 0;
            foreach (int v in values) if (v < min) min = v;
            return min;
        }
    }
}
