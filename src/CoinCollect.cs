using System.Collections;
using UnityEngine;

/// <summary>
/// One coin of a coin burst (FreeCoinScene, MenuScene): dropped by ShowCoinCollect, it flies to
/// the coin counter once IsShowFly is set.
/// </summary>
public class CoinCollect : MonoBehaviour
{
    public bool IsShowFly = false;

    public void ShowCoinCollect()
    {
        IsShowFly = false;
        StopCoroutine("FlyToCoinCounter");
        StartCoroutine("FlyToCoinCounter");
    }

    IEnumerator FlyToCoinCounter()
    {
        yield return new WaitUntil(() => IsShowFly);

        Vector3 coinCounterPosition = GM.SceneMgr.GetScene<TotalCoinScene>().TotalCoinText.transform.position;
        LeanTween.move(gameObject, coinCounterPosition, 0.5f).setEase(LeanTweenType.easeInSine).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
