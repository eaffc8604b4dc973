/*
 * Runs a stage in which a cat image and a dog image shake amid spawned smoke and flying items
 * until the player spreads them apart with two fingers. StartStage starts three coroutines.
 * ShakeAnimal repeats the shake, AddSmoke3 spawns a short-lived smoke clone every 0.05 seconds,
 * and FlyItem throws two item clones outward every 0.8 seconds while turning AnimalGroup1. The
 * pointer handlers record up to two presses in touchData1 and touchData2, and OnDrag turns their
 * combined travel into the animals' horizontal offset. Reaching the full offset calls PassStage,
 * which stops every coroutine and plays PassAnimation before AnswerRight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Stage004 : BaseStage, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public GameObject ExplainText;
    public GameObject Cat2Image;
    public GameObject Dog2Image;
    public GameObject TouchPanel;
    public GameObject SmokeGroup;
    public GameObject AnimalGroup1;
    public GameObject SmokeGroup2;
    public GameObject RedHeartImage;

    RectTransform catRectTransform;
    RectTransform dogRectTransform;

    /// <summary>
    /// Counter raised by one for each recorded press; the new value is written into that press's
    /// pointerId.
    /// </summary>
    int pointerId = 0;
    PointerEventData touchData1;
    PointerEventData touchData2;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        
        ExplainText.SetActive(false);

        catRectTransform = Cat2Image.GetComponent<RectTransform>();
        dogRectTransform = Dog2Image.GetComponent<RectTransform>();
    }

    public override void StartStage()
    {
        base.StartStage();
        StartShake();
    }

    private void StartShake()
    {
        StartCoroutine("FlyItem");
        StartCoroutine("ShakeAnimal");
        StartCoroutine("AddSmoke3");
    }

    IEnumerator AddSmoke3()
    {
        while (true)
        {
            StartCoroutine("AddSmoke4");
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator AddSmoke4()
    {
        // Random.Range with integers excludes its upper bound, so the template is child 0 or child
        // 1 of SmokeGroup.
        var smoke = Instantiate(SmokeGroup.transform.GetChild(Random.Range(0, 2)).gameObject);
        smoke.SetActive(false);
        smoke.transform.SetParent(SmokeGroup2.transform);
        var smokeRT = smoke.GetComponent<RectTransform>();
        // Each puff lands within -200 to 199 units of child 0 on each axis. It then grows from
        // zero scale to a random size between 0.2 and 1 over one second.
        smokeRT.anchoredPosition = SmokeGroup.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition + new Vector2(Random.Range(-200, 200), Random.Range(-200, 200));
        smokeRT.localScale = Vector3.zero;
        smoke.GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
        smoke.SetActive(true);
        LeanTween.scale(smokeRT, Vector3.one * Random.Range(0.2f, 1f), 1.0f);
        LeanTween.rotate(smokeRT, Random.Range(-70, -90), 1.0f);
        yield return new WaitForSeconds(1f);
        // Each clone is destroyed after one second, so with a new one every 0.05 seconds about
        // twenty puffs exist at once.
        Destroy(smokeRT.gameObject);
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator ShakeAnimal()
    {
        while (true)
        {
            // Both animals are shaken every 0.3 seconds. OnPointerDown stops this loop by name,
            // and OnPointerUp restarts it.
            Singleton<OGAnimation>.Instance.Shake(Cat2Image, 0.07f, 0.3f, false);
            Singleton<OGAnimation>.Instance.Shake(Dog2Image, 0.07f, 0.3f, false);

            yield return new WaitForSeconds(0.3f);
        }
    }

    IEnumerator FlyItem()
    {
        // IsGameOver is checked only between rounds, and each round lasts 0.8 seconds across its
        // four waits.
        while (!IsGameOver)
        {
            yield return new WaitForSeconds(0.2f);
            // The integer ranges exclude their upper bounds, so the first item is child 2 or 3 and
            // the second is child 5, 6 or 7. Child 4 is never picked here.
            var flyItem1 = Instantiate(SmokeGroup.transform.GetChild(Random.Range(2, 4)).gameObject);
            var flyItem2 = Instantiate(SmokeGroup.transform.GetChild(Random.Range(5, 8)).gameObject);
            flyItem1.transform.SetParent(SmokeGroup2.transform);
            flyItem2.transform.SetParent(SmokeGroup2.transform);
            var flyItem1RT = flyItem1.GetComponent<RectTransform>();
            flyItem1RT.anchoredPosition = Vector3.zero;
            flyItem1RT.localScale = Vector3.one;
            flyItem1RT.gameObject.SetActive(true);
            var flyItem2RT = flyItem2.GetComponent<RectTransform>();
            flyItem2RT.anchoredPosition = Vector3.zero;
            flyItem2RT.localScale = Vector3.one;
            flyItem2RT.gameObject.SetActive(true);
            
            var angle = Mathf.Rad2Deg * Random.Range(0, 360);
            var posX = 600 * Mathf.Cos(angle);
            var posY = 600 * Mathf.Sin(angle);

            var angle2 = Mathf.Rad2Deg * Random.Range(0, 360);
            var posX2 = 600 * Mathf.Cos(angle2);
            var posY2 = 600 * Mathf.Sin(angle2);

            var aniRT1 = AnimalGroup1.transform.GetChild(0).GetComponent<RectTransform>();
            var aniRT2 = AnimalGroup1.transform.GetChild(1).GetComponent<RectTransform>();

            // The animal group is turned to the first item's angle plus 90 degrees.
            AnimalGroup1.GetComponent<RectTransform>().localRotation = Quaternion.Euler(Vector3.forward * (angle + 90));


            // The first child moves down 50 and the second moves right 50. Both moves are reversed
            // 0.2 seconds later, so each round ends where it began.
            LeanTween.moveY(aniRT1, aniRT1.anchoredPosition.y - 50, 0.2f);
            LeanTween.moveX(aniRT2, aniRT2.anchoredPosition.x + 50, 0.2f);
            LeanTween.move(flyItem1RT, new Vector3(posX, posY), 0.2f);

            yield return new WaitForSeconds(0.2f);

            LeanTween.alpha(flyItem1RT, 0, 0.2f);
            LeanTween.move(flyItem2RT, new Vector3(-posX2, -posY2), 0.2f);

            LeanTween.moveY(aniRT1, aniRT1.anchoredPosition.y + 50, 0.2f);
            LeanTween.moveX(aniRT2, aniRT2.anchoredPosition.x - 50, 0.2f);

            yield return new WaitForSeconds(0.2f);
            LeanTween.textAlpha(flyItem2RT, 0, 0.2f);

            yield return new WaitForSeconds(0.2f);
            // Pending tweens are cancelled before Destroy, so no tween keeps targeting a destroyed
            // clone.
            LeanTween.cancel(flyItem1);
            Destroy(flyItem1);
            LeanTween.cancel(flyItem2);
            Destroy(flyItem2);
        }
    }

    public override void ShowExplain()
    {
        ExplainText.SetActive(true);
    }

    void DisableTouchEvents()
    {
        TouchPanel.SetActive(false);
        touchData1 = null;
        touchData2 = null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StopCoroutine("ShakeAnimal");

        // In the editor any press passes the stage at once, without needing two touches.
        if (Application.isEditor)
        {
            PassStage();
            return;
        }

        // Only the first two presses fill the slots; a third simultaneous press is ignored.
        if (touchData1 == null)
        {
            eventData.pointerId = pointerId += 1;
            touchData1 = eventData;
        }
        else if (touchData2 == null)
        {
            eventData.pointerId = pointerId += 1;
            touchData2 = eventData;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Each touch's distance from its press point is added up, and the first 20 pixels of the
        // total do nothing. With 30 and 40 pixels the total is 70, so newX is (70 - 20) × 2 = 100,
        // and the cat sits at -100 and the dog at 100. A total of 145 or more reaches the cap of
        // 250 and passes the stage.
        if (touchData1 != null && touchData2 != null)
        {
            float dis1 = Vector2.Distance(touchData1.position, touchData1.pressPosition);
            float dis2 = Vector2.Distance(touchData2.position, touchData2.pressPosition);

            float totalMoveDis = dis1 + dis2;

            if (totalMoveDis > 20)
            {
                // spread the animal about
                float newX = (totalMoveDis - 20) * 2;
                if (newX > 250)
                    newX = 250;

                catRectTransform.localPosition = new Vector2(-newX, 0);
                dogRectTransform.localPosition = new Vector2(newX, 0);

                // detect the animals are apart enough
                if (newX >= 250)
                {
                    PassStage();
                }
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Releasing either tracked touch clears both slots and recenters both animals, so the
        // spread must start again with two new presses.
        if (eventData == touchData1 || eventData == touchData2)
        {
            touchData1 = null;
            touchData2 = null;
            catRectTransform.anchoredPosition = Vector2.zero;
            dogRectTransform.anchoredPosition = Vector2.zero;
        }
        // Shaking resumes only when no touch is tracked.
        if (touchData1 == null && touchData2 == null)
        {
            StartCoroutine("ShakeAnimal");
        }
    }

    void PassStage()
    {
        // DisableTouchEvents hides TouchPanel and clears both slots so no further drag counts.
        // StopAllCoroutines ends the smoke, flying and shake loops, and hiding SmokeGroup2 removes
        // their remaining clones from view.
        DisableTouchEvents();
        StopAllCoroutines();
        SmokeGroup2.SetActive(false);
        StartCoroutine("PassAnimation");
    }

    IEnumerator PassAnimation()
    {
        // The animals tween to the full 250 spread at full opacity while the smoke templates and
        // the animal group's children fade out. Each loop skips the group root because
        // GetComponentsInChildren also returns the object's own component.
        LeanTween.moveX(catRectTransform, -250f, 0.3f);
        LeanTween.moveX(dogRectTransform, 250f, 0.3f);
        LeanTween.alpha(catRectTransform, 1f, 0.3f);
        LeanTween.alpha(dogRectTransform, 1f, 0.3f);

        foreach (var smoke in SmokeGroup.GetComponentsInChildren<RectTransform>())
        {
            if (smoke.gameObject != SmokeGroup)
                LeanTween.alpha(smoke, 0f, 0.3f);
        }

        foreach (var obj in AnimalGroup1.GetComponentsInChildren<RectTransform>())
        {
            if (obj.gameObject != AnimalGroup1)
                LeanTween.alpha(obj, 0f, 0.3f);
        }

        yield return new WaitForSeconds(0.3f);

        // The heart appears after 0.3 seconds, and AnswerRight follows 0.3 seconds later.
        RedHeartImage.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        AnswerRight();
    }

    void Update()
    {
        // Both slots are cleared on every frame with no finger on the screen, so a lost release
        // event cannot leave a stale touch recorded.
        if (Input.touches.Length == 0)
        {
            touchData1 = null;
            touchData2 = null;
        }
    }
}
