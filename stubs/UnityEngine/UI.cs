// Stand-in for Unity's UI library (UnityEngine.UI): widgets keep the values set on them.
namespace UnityEngine.UI {
    public partial class Graphic : MonoBehaviour { }
    public partial class MaskableGraphic : Graphic { }
    public partial class Image : MaskableGraphic { }
    public partial class Text : MaskableGraphic { }
}
