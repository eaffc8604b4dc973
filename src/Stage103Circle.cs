/*
 * Holds a name and a panel reference for a UI element, and records its anchored position once when
 * Start first runs, guarded by isInit.
 */
using UnityEngine;

public class Stage103Circle : MonoBehaviour {

	public string CircleName;
	public GameObject PutPanel;

    public Vector2 OriginAnchoredPosition;

    public bool isRestorePosition = false;

    private bool isInit = false;

    private void Start()
    {
        if (!isInit)
        {
            isInit = true;
            var Position = this.gameObject.GetComponent<RectTransform>();
            OriginAnchoredPosition = Position.anchoredPosition;
        }
    }
}
