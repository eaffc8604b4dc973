// Stand-in for Unity's UI Image, written for this project.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public bool fillClockwise { get; set; } = true;

        // Clamped to [0, 1], as Unity.
        public float fillAmount
        {
            get => fill;
            set => fill = value < 0f ? 0f : value > 1f ? 1f : value;
        }
    }
}
