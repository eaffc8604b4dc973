/*
 * Records its RectTransform's anchored position and local rotation when Start first runs, next to
 * two public flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage049Match : MonoBehaviour
{
    public Vector2 OriginAnchoredPosition;
    public Quaternion OriginLocalRotation;
    public bool IsRightMatch;
    public bool IsPass;
    bool isInit = false;

    void Start()
    {
        // If Start runs again, isInit keeps the first captured values from being overwritten.
        if (!this.isInit)
        {
            this.isInit = true;
            RectTransform rect = this.gameObject.GetComponent<RectTransform>();
            this.OriginAnchoredPosition = rect.anchoredPosition;
            this.OriginLocalRotation = rect.localRotation;
        }
    }
}
