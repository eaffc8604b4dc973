// Stand-in for Unity's Camera, written for this project. Camera.main is the first enabled Camera on a
// live, active GameObject tagged "MainCamera" (the host makes one); screen/world points use the mapping
// described at the top of RectTransform.cs.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var g in EngineLoop.objects)
                {
                    if (g.destroyed || g.tag != "MainCamera" || !g.activeInHierarchy) continue;
                    if (g.FindComponent(typeof(Camera)) is Camera c && c.enabled) return c;
                }
                return null;
            }
        }

        public int pixelWidth => Screen.width;

        public Vector3 ScreenToWorldPoint(Vector3 position) => RectTransformUtility.ScreenToWorld(position);
        public Vector3 WorldToScreenPoint(Vector3 position) => RectTransformUtility.WorldToScreen(position);
    }
}
