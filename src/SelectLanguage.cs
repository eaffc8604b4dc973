/*
 * Holds inspector references to the language window and to the flag, text and shadow objects of
 * the US and UK options; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLanguage : MonoBehaviour {

	public GameObject WindowGroup;
	public GameObject BgCImage;
	public GameObject TouchPanel;

	[Header("US")]
	public GameObject US_Group;
	public GameObject US_Flag;
	public GameObject US_Text;
	public GameObject US_Shadow;

	[Header("UK")]
	public GameObject UK_Group;
	public GameObject UK_Flag;
	public GameObject UK_Text;
	public GameObject UK_Shadow;

}
