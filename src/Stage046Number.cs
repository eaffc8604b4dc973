/*
 * Attaches one public, serialized integer, Number, to its GameObject; no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage046Number : MonoBehaviour
{
    public int Number;
}
