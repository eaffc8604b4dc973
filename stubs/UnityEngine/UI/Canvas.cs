// Stand-in for Unity's Canvas and CanvasRenderer (namespace UnityEngine, as in Unity), written for this project.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;

        public void SetAlpha(float alpha) => this.alpha = alpha;
        public float GetAlpha() => alpha;
    }
}
