using UnityEngine;

/// <summary>
/// Loads art from the Resources folders.
/// </summary>
public class OGResourceMgr : Singleton<OGResourceMgr>
{
    public Sprite LoadSprite(string spritePath)
    {
        return Resources.Load<Sprite>(spritePath);
    }
}
