// Stand-in for Unity's UI Text, written for this project. No font is laid out: preferredWidth is an
// estimate of half the font size per character.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        string value = "";

        public string text { get => value; set => this.value = value ?? ""; }
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }

        public float preferredWidth => value.Length * fontSize * 0.5f;
    }
}
