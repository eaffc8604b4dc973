/*
 * Attaches one public, serialized integer, Price, to its GameObject; no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage013Price : MonoBehaviour
{
    public int Price;
}
