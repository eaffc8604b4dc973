// Stand-in for Unity's RectTransform and RectTransformUtility, written for this project.
//
// Layout is reduced to fixed anchors: anchoredPosition is localPosition.xy, rect comes from sizeDelta
// and pivot (x = -pivot.x*w, y = -pivot.y*h, width = w, height = h), offsetMin/offsetMax are Unity's
// formulas for anchors at one point. Nothing stretches with its parent.
//
// Screen <-> world mapping (the one mapping used by RectangleContainsScreenPoint and by
// Camera.ScreenToWorldPoint/WorldToScreenPoint; the camera argument is ignored): the camera looks at
// the world origin and the screen shows a canvas 2272 units tall, the size src's own drag code assumes
// (delta * 2272 / Screen.height):
//     world.x = (screen.x - Screen.width / 2) * k,  world.y = (screen.y - Screen.height / 2) * k,
//     k = 2272 / Screen.height (= 2 on the 640x1136 screen); z passes through.
// So the screen centre is world (0,0), and a pointer dragged by d pixels moves 2d world units, as the
// game's drag handlers move their objects. To put a touch on an object:
//     Vector2 screen = RectTransformUtility.WorldToScreenPoint(null, obj.transform.position);
// A rect contains the point when the point, brought into the rect's local space (its world position,
// rotation and lossy scale), lies in rect (min inclusive, max exclusive). Blank placeholders have size 0
// and so contain nothing until a test sets sizeDelta.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 size;
        Vector2 piv = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }

        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 pivot { get => piv; set => piv = value; }

        public Rect rect => new Rect(-piv.x * size.x, -piv.y * size.y, size.x, size.y);

        public Vector2 offsetMin
        {
            get => new Vector2(anchoredPosition.x - size.x * piv.x, anchoredPosition.y - size.y * piv.y);
            set
            {
                Vector2 cur = offsetMin, ap = anchoredPosition;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                size = new Vector2(size.x - dx, size.y - dy);
                anchoredPosition = new Vector2(ap.x + dx * (1f - piv.x), ap.y + dy * (1f - piv.y));
            }
        }

        public Vector2 offsetMax
        {
            get => new Vector2(anchoredPosition.x + size.x * (1f - piv.x), anchoredPosition.y + size.y * (1f - piv.y));
            set
            {
                Vector2 cur = offsetMax, ap = anchoredPosition;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                size = new Vector2(size.x + dx, size.y + dy);
                anchoredPosition = new Vector2(ap.x + dx * piv.x, ap.y + dy * piv.y);
            }
        }

        internal override void CopyLocal(Transform src)
        {
            base.CopyLocal(src);
            if (src is RectTransform r)
            {
                size = r.size;
                piv = r.piv;
            }
        }
    }

    public static class RectTransformUtility
    {
        const float CanvasHeight = 2272f;

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null) return false;
            Vector3 w = ScreenToWorld(new Vector3(screenPoint.x, screenPoint.y, 0f));
            Vector3 d = Quaternion.Inverse(rect.rotation) * new Vector3(w.x - rect.position.x, w.y - rect.position.y, 0f);
            Vector3 s = rect.lossyScale;
            if (s.x == 0f || s.y == 0f) return false;
            float x = d.x / s.x, y = d.y / s.y;
            Rect r = rect.rect;
            return x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
        }

        // The inverse of the mapping above (Unity's API name; for tests placing a touch on an object).
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Vector3 s = WorldToScreen(worldPoint);
            return new Vector2(s.x, s.y);
        }

        internal static Vector3 ScreenToWorld(Vector3 p)
        {
            float k = CanvasHeight / Screen.height;
            return new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
        }

        internal static Vector3 WorldToScreen(Vector3 p)
        {
            float k = CanvasHeight / Screen.height;
            return new Vector3(p.x / k + Screen.width / 2f, p.y / k + Screen.height / 2f, p.z);
        }
    }
}
