// Stand-in for Unity's UI parts (Text, Slider, Image and its RectTransform), written from what src/
// calls: each keeps what it is told; nothing is drawn.
namespace UnityEngine
{
    public class RectTransform
    {
        public Vector3 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Font font;
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public RectTransform rectTransform = new RectTransform();
    }
}
