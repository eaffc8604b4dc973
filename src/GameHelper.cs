using UnityEngine;

public static class GameHelper
{
    /// <summary>
    /// Canvas height in canvas units; the canvas scales with the screen's height.
    /// </summary>
    private const float CanvasHeight = 2272f;

    /// <summary>
    /// True when the save has run on any of the given app versions, e.g. IsOldUser("6.0", "5.").
    /// </summary>
    public static bool IsOldUser(params string[] versions)
    {
        foreach (string version in versions)
        {
            if (OG.Datastore.GameDb.userVersionHistory.Contains(version))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A screen point (pixels, origin bottom left) in canvas units around the canvas centre, the
    /// space of the stages' localPosition and anchoredPosition.
    /// </summary>
    public static Vector2 ToCanvasPoint(this Vector2 screenPos)
    {
        return (screenPos - new Vector2(Screen.width, Screen.height) / 2f) * (CanvasHeight / Screen.height);
    }

    public static Color SetAlpha(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
