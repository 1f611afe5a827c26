// Stand-in for Unity's UI library (UnityEngine.UI): widgets keep the values set on them and
// raise their events when those values change; nothing is drawn or laid out.
using UnityEngine.Events;

namespace UnityEngine.UI {
    public partial class Graphic : MonoBehaviour {
        Material _material;
        public virtual Color color { get; set; } = Color.white;
        /// <summary>
        /// An unset material is a new material on a null shader, and it is kept after the first
        /// read; Unity gives the graphic's default material instead.
        /// </summary>
        public virtual Material material { get { return _material ?? (_material = new Material((Shader)null)); } set { _material = value; } }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public virtual void SetNativeSize() { }
        // Fading completes at once.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = color; c.a = alpha; color = c; }
    }

    public partial class MaskableGraphic : Graphic { }

    public partial class Image : MaskableGraphic {
        float _fillAmount = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp(value, 0, 1); } }
        public bool preserveAspect { get; set; }
        // Missing art: an image made on a blank placeholder shows a blank sprite.
        void Awake() { if (gameObject.placeholder) sprite = new Sprite(); }
        /// <summary>
        /// This takes the sprite rect's pixel size as it is, unlike Unity, which divides it by the
        /// image's pixels per unit.
        /// </summary>
        public override void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public partial class Text : MaskableGraphic {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public partial class Selectable : MonoBehaviour {
        public bool interactable { get; set; } = true;
    }

    public partial class Button : Selectable {
        public partial class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public partial class Toggle : Selectable {
        public partial class ToggleEvent : UnityEvent<bool> { }
        bool _isOn;
        ToggleGroup _group;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public ToggleGroup group {
            get { return _group; }
            set { _group?.toggles.Remove(this); _group = value; if (value != null && !value.toggles.Contains(this)) value.toggles.Add(this); if (_isOn) value?.TurnOthersOff(this); }
        }
        // Turning one toggle of a group on turns the others off.
        public bool isOn {
            get { return _isOn; }
            set {
                // A group never refuses to turn its last toggle off here, unlike Unity, where a
                // group with allowSwitchOff false keeps that toggle on.
                if (_isOn == value) return;
                _isOn = value;
                if (value) _group?.TurnOthersOff(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public partial class ToggleGroup : MonoBehaviour {
        internal readonly System.Collections.Generic.List<Toggle> toggles = new System.Collections.Generic.List<Toggle>();
        internal void TurnOthersOff(Toggle on) { foreach (var t in toggles.ToArray()) if (t != on) t.isOn = false; }
    }

    public partial class Slider : Selectable {
        public partial class SliderEvent : UnityEvent<float> { }
        float _value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        // Kept between 0 and 1, the default range.
        public float value {
            get { return _value; }
            set { var v = Mathf.Clamp(value, 0, 1); if (_value == v) return; _value = v; onValueChanged.Invoke(v); }
        }
    }

    public partial class Scrollbar : Selectable { }

    public partial class ScrollRect : MonoBehaviour {
        public partial class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 _normalized;
        RectTransform _content;
        // On a blank placeholder the missing content is an empty child, made when first read.
        public RectTransform content {
            get { return _content ?? (gameObject.placeholder ? _content = (RectTransform)transform.Find("Content") : null); }
            set { _content = value; }
        }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public float verticalNormalizedPosition {
            get { return _normalized.y; }
            // The value is only stored and the content is not moved, unlike Unity, where setting
            // it scrolls the content to that position.
            set { if (_normalized.y == value) return; _normalized.y = value; onValueChanged.Invoke(_normalized); }
        }
    }

    public partial class InputField : Selectable {
        public partial class SubmitEvent : UnityEvent<string> { }
        public partial class OnChangeEvent : UnityEvent<string> { }
        string _text = "";
        public int characterLimit { get; set; }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public string text {
            get { return _text; }
            set {
                var v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (_text == v) return;
                _text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    // Layout is not computed: the groups keep their settings and laying out does nothing.
    public abstract partial class LayoutGroup : MonoBehaviour {
        public RectOffset padding { get; set; } = new RectOffset();
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup {
        public float spacing { get; set; }
        public bool childForceExpandHeight { get; set; } = true;
    }
    public partial class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public partial class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public partial class GridLayoutGroup : LayoutGroup {
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }

    public partial class LayoutElement : MonoBehaviour { }
    public partial class ContentSizeFitter : MonoBehaviour {
        public void SetLayoutVertical() { }
    }

    public partial class CanvasScaler : MonoBehaviour {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }

    public static partial class LayoutRebuilder {
        /// <summary>
        /// This does nothing, unlike Unity, which recomputes the layout under the root at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public partial class Mask : MonoBehaviour { }
    public partial class Outline : MonoBehaviour { }
}

namespace UnityEngine {
    public partial class Font : Object { }
    public partial class RectOffset {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
}
