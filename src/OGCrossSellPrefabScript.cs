using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The full-screen cross-sell ad (prefab "OGCrossSellAdPrefab"): the ad image with a cross button
/// (close) and a tick button (go to the store).
/// </summary>
public class OGCrossSellPrefabScript : MonoBehaviour
{
	public GameObject adPanel;
	public Image adImage;

	public void SetAdImageSprite(Sprite sprite)
	{
		if (adImage != null) adImage.sprite = sprite;
	}

	public void ShowAd()
	{
		if (adPanel != null) adPanel.SetActive(true);
	}

	public void OnCrossButtonClick()
	{
		HideAd();
		OG.CrossSell.CrossButtonClicked();
	}

	public void OnTickButtonClick()
	{
		HideAd();
		OG.CrossSell.TickButtonClicked();
	}

	private void HideAd()
	{
		if (adPanel != null) adPanel.SetActive(false);
	}
}
