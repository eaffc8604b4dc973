using UnityEngine;

/// <summary>
/// The blur image effect on the main camera (GameMgr.MainCameraBlur): the screens behind a popup
/// are blurred while it is enabled. blurSpread and iterations set its strength.
/// </summary>
public class Blur : MonoBehaviour
{
    public int iterations = 3;
    public float blurSpread = 0.6f;
}
