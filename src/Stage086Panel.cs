/*
 * Holds a public HaveBlock flag and an integer Num; no logic.
 */
using UnityEngine;

public class Stage086Panel : MonoBehaviour
{
    public bool HaveBlock;
    public int Num;
}
