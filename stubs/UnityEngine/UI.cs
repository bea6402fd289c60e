// Stand-in for UnityEngine.UI's Image and Text, not the engine: they hold what is set.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;

        public void SetNativeSize()
        {
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
        public int fontSize { get; set; }
        public Color color { get; set; }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }
}
