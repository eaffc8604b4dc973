/*
 * Caches its RectTransform's local position and size when Start runs; isDragUp is a plain public
 * flag.
 */
using UnityEngine;

public class Stage008Hand : MonoBehaviour {

    public Vector3 originPos;
    public Vector2 originSize;
    public bool isDragUp;

    // Use this for initialization
    public void Start() {
        originPos = this.GetComponent<RectTransform>().localPosition;
        originSize = this.GetComponent<RectTransform>().sizeDelta;
    }
}
