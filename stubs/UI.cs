// Stand-in for Unity's UI components (UnityEngine.UI) and TextMesh Pro's TMP_Text: plain
// replacements that hold what the game's scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
        public Sprite sprite;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Button : Behaviour
    {
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text;
    }
}
