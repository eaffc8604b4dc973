/*
 * Holds one public string, PutCircleName, empty by default, for other code.
 */
using UnityEngine;

public class Stage103Panel : MonoBehaviour {

	public string PutCircleName = string.Empty;

}
