// Stand-in for Unity's UI components: Text, Image and Toggle hold what the screen would show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color;
        public Sprite sprite;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
