/*
 * Records its RectTransform's anchored position once at Start, beside public Num and PutPanel
 * fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage086Block : MonoBehaviour
{
    public int Num;
    public GameObject PutPanel;
    public Vector2 OriginAnchoredPosition;
    bool isInit = false;

    void Start()
    {
        // The isInit guard keeps a repeated Start from overwriting the first recorded position.
        if (!this.isInit)
        {
            this.isInit = true;
            RectTransform rect = this.gameObject.GetComponent<RectTransform>();
            this.OriginAnchoredPosition = rect.anchoredPosition;
        }
    }
}
