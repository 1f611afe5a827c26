// Stand-in for TextMesh Pro (TMPro): text widgets that keep the text, colours and settings set
// on them; nothing is laid out or drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro {
    public partial class TMP_Text : MaskableGraphic {
        Material _fontMaterial;

        public virtual string text { get; set; } = "";
        public void SetText(string value) { text = value; }
        public VertexGradient colorGradient { get; set; }
        public Color32 outlineColor { get; set; }
        public float outlineWidth { get; set; }
        public float fontSize { get; set; } = 36;
        public float lineSpacing { get; set; }
        public bool enableWordWrapping { get; set; } = true;
        public float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }
        // No layout: the size asked for is a rough one from the length and lines of the text.
        public float preferredWidth { get { return (text ?? "").Length * fontSize * 0.5f; } }
        public float preferredHeight { get { return (text ?? "").Split('\n').Length * fontSize; } }
        public Material fontSharedMaterial {
            get { return _fontMaterial ?? (_fontMaterial = new Material((Shader)null)); }
            set { _fontMaterial = value; }
        }
        public Material fontMaterial { get { return fontSharedMaterial; } set { fontSharedMaterial = value; } }
    }

    public partial class TextMeshProUGUI : TMP_Text { }
    public partial class TextMeshPro : TMP_Text { }

    // The colours of a text's four corners.
    public partial struct VertexGradient {
        public Color topLeft, topRight, bottomLeft, bottomRight;
        public VertexGradient(Color color) { topLeft = topRight = bottomLeft = bottomRight = color; }
        public VertexGradient(Color topLeft, Color topRight, Color bottomLeft, Color bottomRight) {
            this.topLeft = topLeft; this.topRight = topRight; this.bottomLeft = bottomLeft; this.bottomRight = bottomRight;
        }
    }

    public partial class TMP_InputField : Selectable {
        string _text = "";
        // A change of the text, typed or set, is told to onValueChanged.
        public string text {
            get { return _text; }
            set { value = value ?? ""; if (value == _text) return; _text = value; onValueChanged.Invoke(value); }
        }
        public int characterLimit { get; set; }
        public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();
        public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();
    }

    public partial class TMP_Dropdown : Selectable {
        int _value;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        // A change of the picked index, by the player or set, is told to onValueChanged.
        public int value {
            get { return _value; }
            set { if (value == _value) return; _value = value; onValueChanged.Invoke(value); }
        }
        public UnityEvent<int> onValueChanged { get; set; } = new UnityEvent<int>();

        public partial class OptionData {
            public string text { get; set; }
            public OptionData(string text) { this.text = text; }
        }
    }

    // Loads the text materials by path; the art is absent, so the load gives a blank one.
    public static partial class TMP_ResLoader {
        public static T Load<T>(string path, string extension = "") where T : Object { return Resources.Load<T>(path); }
    }

    // The ids of the text shader's properties.
    public static partial class ShaderUtilities {
        public static readonly int ID_UnderlayColor = Shader.PropertyToID("_UnderlayColor");
    }
}
