// Stand-in for Unity's UI (namespace UnityEngine.UI): the widgets hold their state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        string value = "";
        public string text { get { return value; } set { this.value = value; writes++; } }
        /// <summary>How often text was set (for the host, which tells what a popup shows again).</summary>
        public int writes { get; private set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
        public bool readOnly { get; set; }
    }
}
