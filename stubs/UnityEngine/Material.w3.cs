// Stand-in for the engine's material: properties set by shader property id.
namespace UnityEngine {
    public partial class Material {
        public void SetColor(int nameID, Color value) { props["#id" + nameID] = value; }
    }
}
