/*
 * Carries a single public boolean, IsRightMatch, on its GameObject; no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage085Match : MonoBehaviour
{
    public bool IsRightMatch;
}
