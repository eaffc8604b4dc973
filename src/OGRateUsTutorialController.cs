/*
 * Plays a scripted "rate us" walkthrough on a UI canvas, then counts down and hands off to
 * OGRateUs.Instance.__OpenAppStore(). ShowAnimation resets every piece to a hidden or offscreen
 * start and starts the Android sequence. Each tutorial coroutine waits on AnimatePanel and
 * FingerClick through nested StartCoroutine calls, then starts ShowActionPanel by name. Starting
 * it by name lets both button handlers stop the countdown with StopCoroutine("ShowActionPanel")
 * before replaying or redirecting. Awake must run before ShowAnimation because it caches the
 * RectTransforms the layout math reads, and both the countdown and the redirect end by hiding
 * containerPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OGRateUsTutorialController : MonoBehaviour
{
    [Header("Canvas")]
    public GameObject canvas;
    [Header("Container Panel")]
    public GameObject containerPanel;
    [Header("Image Panel")]
    public GameObject imagePanel;
    public GameObject image;
    public GameObject finger;
    [Header("Action Panel")]
    public GameObject actionPanel;
    public GameObject actionPanelText;
    public GameObject actionReplayBtn;
    public GameObject actionGoAppStoreBtn;
    [Header("Action Panel")]
    public GameObject starsIOS;
    public GameObject starsGoogleplay;
    [Header("Header")]
    public GameObject header;
    [Header("Footer")]
    public GameObject footer;
    [Header("Sprites")]
    public Sprite spriteFinger;
    public Sprite spriteFingerClicked;
    public Sprite spriteIOS1;
    public Sprite spriteIOS2;
    public Sprite spriteIOS3;
    public Sprite spriteGoogleplay;

    // rect transform
    private RectTransform canvasRTransform;
    private RectTransform headerRTransform;

    private void Awake()
    {
        // Starts hidden so nothing shows until ShowAnimation is called; hiding it again is how the
        // countdown and the redirect finish.
        containerPanel.SetActive(false);

        canvasRTransform = canvas.GetComponent<RectTransform>();
        headerRTransform = header.GetComponent<RectTransform>();
    }

    public void ShowAnimation()
    {
        containerPanel.SetActive(true);

        actionPanel.SetActive(false);
        actionPanelText.SetActive(false);
        starsIOS.SetActive(false);
        starsGoogleplay.SetActive(false);

        // Puts each piece outside the visible area so the later tweens slide it in. For a 1080 by
        // 1920 canvas with a 200-high header, the image sits at x=1080, the header at
        // y=960+200=1160 and the footer at y=-1160, because the footer's offset also uses the
        // header's height.
        finger.transform.localPosition = new Vector3(canvasRTransform.rect.width, -canvasRTransform.rect.height, 0f);
        header.transform.localPosition = new Vector3(0, canvasRTransform.rect.height / 2f + headerRTransform.rect.height, 0f);
        footer.transform.localPosition = new Vector3(0, -(canvasRTransform.rect.height / 2f + headerRTransform.rect.height), 0f);
        image.transform.localPosition = new Vector3(canvasRTransform.rect.width, 0f, 0f);

        // The Android flow keeps this sprite; the iOS flow swaps in spriteIOS2 and then spriteIOS3
        // as it goes.
        image.GetComponent<Image>().sprite = spriteGoogleplay;

        StartCoroutine(AnimateAndroidTutorial());
    }

    /// <summary>
    /// LeanTween calls return at once, so the image slide and the header/footer slides run
    /// together. The 1.5 s wait makes a caller that yields on this coroutine hold until the 0.6 s
    /// slides finish, plus a pause.
    /// </summary>
    IEnumerator AnimatePanel()
    {
        float timing = 0.5f;
        LeanTween.moveLocal(image, new Vector3(0, 0f, 0f), timing).setEase(LeanTweenType.easeInOutSine);

        timing = 0.6f;
        // Header and footer end centred on the top and bottom canvas edges, so half of each
        // extends past the edge.
        LeanTween.moveLocal(header, new Vector3(0, canvasRTransform.rect.height / 2f, 0f), timing).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocal(footer, new Vector3(0, -canvasRTransform.rect.height / 2f, 0f), timing).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(1.5f);
    }

    IEnumerator AnimateAndroidTutorial()
    {
        // Yielding on a nested StartCoroutine waits for the whole panel intro before the finger
        // moves.
        yield return StartCoroutine(AnimatePanel());
        
        float timing = 0.4f;
        // The wait of the same length lets the finger arrive; the second 0.4 s wait then holds it
        // still before the tap.
        LeanTween.moveLocal(finger, new Vector3(243f, -353f, 0f), timing).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timing);

        timing = 0.4f;
        yield return new WaitForSeconds(timing);

        yield return StartCoroutine(FingerClick());

        timing = 0.1f;
        yield return new WaitForSeconds(timing);

        starsGoogleplay.SetActive(true);

        timing = 0.15f;
        // Stars grow to 1.2 over 0.15 s. The shrink back to 1 is not awaited and completes during
        // the following 0.4 s wait.
        LeanTween.scale(starsGoogleplay, new Vector3(1.2f, 1.2f, 1f), timing).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timing);
        LeanTween.scale(starsGoogleplay, new Vector3(1f, 1f, 1f), timing);

        timing = 0.4f;
        yield return new WaitForSeconds(timing);

        // Started by name and not awaited, so the buttons can stop it with
        // StopCoroutine("ShowActionPanel"). A coroutine started by name can be stopped only by
        // that name.
        StartCoroutine("ShowActionPanel");
    }

    /// <summary>
    /// Same pattern as the Android flow, but three taps each advance the screen: spriteIOS2, then
    /// spriteIOS3, then the stars. A fourth tap follows before the action panel appears.
    /// </summary>
    IEnumerator AnimateiOSTutorial()
    {
        yield return StartCoroutine(AnimatePanel());

        float timing = 0.4f;
        LeanTween.moveLocal(finger, new Vector3(45f, 114f, 0f), timing).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timing);

        timing = 0.4f;
        yield return new WaitForSeconds(timing);

        yield return StartCoroutine(FingerClick());

        image.GetComponent<Image>().sprite = spriteIOS2;

        timing = 0.4f;
        yield return new WaitForSeconds(timing);

        timing = 0.4f;
        LeanTween.moveLocal(finger, new Vector3(-100f, -407f, 0f), timing).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timing);

        timing = 0.4f;
        yield return new WaitForSeconds(timing);
        yield return StartCoroutine(FingerClick());

        image.GetComponent<Image>().sprite = spriteIOS3;

        timing = 0.4f;
        yield return new WaitForSeconds(timing);

        timing = 0.4f;
        LeanTween.moveLocal(finger, new Vector3(170f, 312f, 0f), timing).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timing);

        yield return StartCoroutine(FingerClick());

        starsIOS.SetActive(true);

        timing = 0.1f;
        // Stars pop to 1.4 over 0.1 s and back over 0.1 s, with both steps awaited here.
        LeanTween.scale(starsIOS, new Vector3(1.4f, 1.4f, 1f), timing).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timing);
        LeanTween.scale(starsIOS, new Vector3(1f, 1f, 1f), timing).setEase(LeanTweenType.linear);
        yield return new WaitForSeconds(timing);

        timing = 0.4f;
        yield return new WaitForSeconds(timing);

        timing = 0.4f;
        LeanTween.moveLocal(finger, new Vector3(280f, 394f, 0f), timing).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timing);

        yield return StartCoroutine(FingerClick());

        timing = 0.4f;
        yield return new WaitForSeconds(timing);

        StartCoroutine("ShowActionPanel");
    }

    /// <summary>
    /// Takes 0.5 s in all: 0.2 s before the pressed sprite, held 0.3 s, then the normal sprite
    /// again.
    /// </summary>
    IEnumerator FingerClick()
    {
        yield return new WaitForSeconds(0.2f);
        finger.GetComponent<Image>().sprite = spriteFingerClicked;
        yield return new WaitForSeconds(0.3f);
        finger.GetComponent<Image>().sprite = spriteFinger;
    }

    /// <summary>
    /// Buttons are hidden first so they appear one by one, 0.3 s apart, after the panel. Left
    /// alone, the countdown runs about 5.9 s before it opens the store and hides the container
    /// itself: 0.9 s of reveals, four 1 s steps and five 0.2 s dot steps.
    /// </summary>
    IEnumerator ShowActionPanel()
    {
        actionGoAppStoreBtn.SetActive(false);
        actionReplayBtn.SetActive(false);

        yield return new WaitForSeconds(0.3f);
        actionPanel.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        actionReplayBtn.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        actionGoAppStoreBtn.SetActive(true);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store";

        yield return new WaitForSeconds(1.0f);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store (3)";

        yield return new WaitForSeconds(1.0f);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store (2)";

        yield return new WaitForSeconds(1.0f);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store (1)";

        yield return new WaitForSeconds(1.0f);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store now .";
        float timing = 0.2f;
        yield return new WaitForSeconds(timing);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store now ..";
        yield return new WaitForSeconds(timing);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store now ...";
        yield return new WaitForSeconds(timing);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store now .";
        yield return new WaitForSeconds(timing);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store now ..";
        yield return new WaitForSeconds(timing);

        actionGoAppStoreBtn.GetComponentInChildren<Text>().text = "Go to Store now ...";

        // Reached only if neither button has stopped this coroutine first.
        OGRateUs.Instance.__OpenAppStore();

        containerPanel.SetActive(false);

        yield return null;
    }

    // public

    public void ActionGoAppStoreBtnClicked()
    {
        // Stops the automatic countdown so the store is opened once, from ShowRedirectText
        // instead.
        StopCoroutine("ShowActionPanel");
        StartCoroutine(ShowRedirectText());
    }

    public void ActionReplayBtnClicked()
    {
        // Stops the pending countdown before ShowAnimation resets the pieces and restarts the
        // Android flow.
        StopCoroutine("ShowActionPanel");
        ShowAnimation();
    }

    /// <summary>
    /// Hides both buttons so neither can be tapped again, then cycles the dots for about 1.2 s
    /// before the hand-off. The store name is fixed text.
    /// </summary>
    IEnumerator ShowRedirectText()
    {
        actionGoAppStoreBtn.SetActive(false);
        actionReplayBtn.SetActive(false);

        float timing = 0.2f;
        yield return new WaitForSeconds(timing);

        string storeName = "Google Play";

        actionPanelText.GetComponent<Text>().text = string.Empty;
        actionPanelText.SetActive(true);

        timing = 0.2f;
        actionPanelText.GetComponent<Text>().text = string.Format("Opening {0} now .", storeName);
        yield return new WaitForSeconds(timing);

        actionPanelText.GetComponent<Text>().text = string.Format("Opening {0} now ..", storeName);
        yield return new WaitForSeconds(timing);

        actionPanelText.GetComponent<Text>().text = string.Format("Opening {0} now ...", storeName);
        yield return new WaitForSeconds(timing);

        actionPanelText.GetComponent<Text>().text = string.Format("Opening {0} now .", storeName);
        yield return new WaitForSeconds(timing);

        actionPanelText.GetComponent<Text>().text = string.Format("Opening {0} now ..", storeName);
        yield return new WaitForSeconds(timing);

        actionPanelText.GetComponent<Text>().text = string.Format("Opening {0} now ...", storeName);

        OGRateUs.Instance.__OpenAppStore();

        containerPanel.SetActive(false);
    }

}
