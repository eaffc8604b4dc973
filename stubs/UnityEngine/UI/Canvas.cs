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
        public void SetAlpha(float alpha) { }
    }
}
