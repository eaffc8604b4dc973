// Stand-in for Unity's UI Graphic and MaskableGraphic, written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }

        public RectTransform rectTransform => GetComponent<RectTransform>();

        public CanvasRenderer canvasRenderer
        {
            get
            {
                var r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        // As Unity, this fades the CanvasRenderer's alpha, not color. The stand-in sets the target
        // alpha at once instead of over the duration.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public abstract class MaskableGraphic : Graphic { }
}
