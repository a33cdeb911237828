// Stand-in for Unity's UI components (UnityEngine.UI); not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public sealed class Image : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map)
        {
            var c = (Image)copy;
            c.sprite = sprite;
            c.color = color;
        }
    }

    public sealed class Text : Component
    {
        public string text { get; set; } = "";

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { ((Text)copy).text = text; }
    }

    public sealed class Button : Component
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { onClick.CopyTo(((Button)copy).onClick, map); }
    }

    public sealed class InputField : Component
    {
        public string text { get; set; } = "";

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { ((InputField)copy).text = text; }
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { ((CanvasGroup)copy).alpha = alpha; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color pressedColor { get; set; }

        /// <summary>
        /// Unity's default ColorBlock also sets highlighted, selected and disabled colors, a
        /// multiplier and a fade duration; this stub carries only the normal and pressed colors.
        /// </summary>
        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, pressedColor = new Color(200f / 255, 200f / 255, 200f / 255, 1) }; }
        }
    }
}
