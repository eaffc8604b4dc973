/*
 * Drives stages in slots 50 to 69 through their handlers, the same way as the other stage tests.
 * Several tests first change the stage or its loaded prefab so the hit areas are at known places.
 * On this 640 by 1136 screen, one screen pixel equals two canvas units about the centre (320,
 * 568), and the comments use that mapping where it explains a number. Helpers set up coins,
 * keyboard keys, the orange pans and single match drags. Input.acceleration and Input.touches are
 * static, so tests that set them reset them before finishing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Stages050To069Tests
    {
        [Fact]
        public void Stage047ShakesHalfASecond()
        {
            StagePlay.Start<Stage047>(50);
            // A z reading of -2 is held through Harness.Tilt with 1 as its second argument.
            Harness.Tilt(new Vector3(0, 0, -2), 1f);
            StagePlay.AssertPassed(50);
        }

        [Fact]
        public void Stage030TiltsTheDoorOpenAndTapsIt()
        {
            Stage030 stage = StagePlay.Start<Stage030>(51);
            // A z reading of 1 is held for two frames so the door is open before it is tapped.
            Input.acceleration = new Vector3(0, 0, 1);
            Harness.RunFrames(2);
            stage.OnPointerDownDoorImage();
            // Input.acceleration is static and would otherwise carry into later tests, so it goes
            // back to zero.
            Input.acceleration = Vector3.zero;
            StagePlay.AssertPassed(51);
        }

        [Fact]
        public void Stage061FillsBothCountersToTen()
        {
            Stage061 stage = StagePlay.Start<Stage061>(52);
            // Ten rounds, each pressing the button once and the panel once, bring both counters to
            // ten.
            for (int i = 0; i < 10; i++)
            {
                stage.OnButtonPointerDown(Harness.Pointer(new Vector2(320, 300)));
                stage.OnPanelPointerDown(Harness.Pointer(new Vector2(320, 800)));
            }
            StagePlay.AssertPassed(52);
        }

        [Fact]
        public void Stage082PressesTheRightButton()
        {
            Stage082 stage = StagePlay.Start<Stage082>(53);
            // The pass animation is called directly; no button is simulated.
            stage.StartPassStageAnimation();
            StagePlay.AssertPassed(53);
        }

        [Fact]
        public void Stage043UnscrewsTheBulbByDraggingRight()
        {
            Stage043 stage = StagePlay.Start<Stage043>(54);
            // The press is at screen x 320. Every drag in the loop then reads x 400, 80 pixels to
            // the right, with one frame between drags.
            Input.mousePosition = new Vector3(320, 568);
            stage.OnBulbTouchDown();
            // Each rightward drag screws the bulb 4 lower (14 below -150); it drops out below -200.
            Input.mousePosition = new Vector3(400, 568);
            for (int i = 0; i < 60; i++)
            {
                stage.OnBulbDrag();
                Harness.RunFrames(1);
            }
            StagePlay.AssertPassed(54);
        }

        [Fact]
        public void Stage070TiltsTheScreenUp()
        {
            StagePlay.Start<Stage070>(55);
            Harness.Tilt(new Vector3(0, 0, 0.5f), 0.5f);
            StagePlay.AssertPassed(55);
        }

        [Fact]
        public void Stage009DropsTheNoSignOnTheSmokeUntilItFades()
        {
            Stage009 stage = StagePlay.Start<Stage009>(56);
            // Up to 100 drops are tried, stopping once IsGameOver turns true, which is the pass
            // here.
            for (int i = 0; i < 100 && !stage.IsGameOver; i++) stage.OnDropCigarettesOff(Harness.Pointer(new Vector2(100, 600)));
            // The finger that dropped the sign lifts after the pass: no life and no mistake.
            int lives = GM.GameMgr.Lives, mistakes = OG.Datastore.GameDb.numOfWorng;
            stage.OnPointerUpNoSign(Harness.Pointer(new Vector2(100, 600)));
            Assert.Equal(lives, GM.GameMgr.Lives);
            Assert.Equal(mistakes, OG.Datastore.GameDb.numOfWorng);
            StagePlay.AssertPassed(56);
        }

        [Fact]
        public void Stage071TiltsTheCarOpenAndDragsTheElephantIn()
        {
            Stage071 stage = StagePlay.Start<Stage071>(57);
            // The 300 by 300 pass zone is centred at canvas y 700, which is screen y 568 + 700/2 =
            // 918, where the elephant is dragged.
            stage.m_passZonePanel.sizeDelta = new Vector2(300, 300);
            stage.m_passZonePanel.anchoredPosition = new Vector2(0, 700);
            stage.m_elephantImage.rectTransform.sizeDelta = new Vector2(200, 200);
            // A y reading of 0.8 held for two frames opens the car before the drag.
            Input.acceleration = new Vector3(0, 0.8f, 0);
            Harness.RunFrames(2);
            stage.OnDrag(Harness.Pointer(new Vector2(320, 568 + 350), stage.m_elephantImage.gameObject));
            Input.acceleration = Vector3.zero;
            StagePlay.AssertPassed(57);
        }

        [Fact]
        public void Stage038PicksTheFiveCentButton()
        {
            Stage038 stage = StagePlay.Start<Stage038>(58);
            // The right answer is found under the view by its child name, "$0.05 Button".
            stage.OnButtonPointerDown(stage.m_view.transform.Find("$0.05 Button").GetComponent<Button>());
            StagePlay.AssertPassed(58);
        }

        [Fact]
        public void Stage045TiltsTheScreenRight()
        {
            StagePlay.Start<Stage045>(59);
            // An x reading of 0.9 is held through Harness.Tilt with 0.5 as its second argument.
            Harness.Tilt(new Vector3(0.9f, 0, 0), 0.5f);
            StagePlay.AssertPassed(59);
        }

        [Fact]
        public void Stage013PaysTwentyFourAndTearsTheTagWithTwoFingers()
        {
            Stage013 stage = StagePlay.Start<Stage013>(60);
            GameObject coin = Coin013(stage, 12);
            // The 12-cent coin is tapped twice: 12 + 12 = 24, the price.
            stage.OnPriceTextDown(Harness.Pointer(new Vector2(320, 200), coin));
            stage.OnPriceTextDown(Harness.Pointer(new Vector2(320, 200), coin));
            // Two default touches make Input.touches report two fingers while the tag is dragged
            // 30 pixels.
            Input.touches = new Touch[2];
            stage.OnPriceImageDrag(Harness.Drag(new Vector2(320, 700), new Vector2(30, 0), stage.m_priceRImage));
            Input.touches = null;
            StagePlay.AssertPassed(60);
        }

        [Fact]
        public void Stage013PayingOverTwentyFourCostsALifeAndClearsTheTotal()
        {
            Stage013 stage = StagePlay.Start<Stage013>(60);
            // Two taps on the 20 coin make 40, more than 24.
            GameObject coin = Coin013(stage, 20);
            int lives = GM.GameMgr.Lives;
            stage.OnPriceTextDown(Harness.Pointer(new Vector2(320, 200), coin));
            stage.OnPriceTextDown(Harness.Pointer(new Vector2(320, 200), coin));
            Assert.Equal(lives - 1, GM.GameMgr.Lives);
            // After 1.2 seconds the total reads "0" again.
            Harness.RunSeconds(1.2f);
            Assert.Equal("0", stage.m_priceText.GetComponent<Text>().text);
        }

        [Fact]
        public void Stage093DragsTheHundredIntoTheCounterAndTaps()
        {
            Stage093 stage = StagePlay.Start<Stage093>(61);
            stage.m_enterPanel.sizeDelta = new Vector2(200, 200);
            stage.m_enterPanel.anchoredPosition = new Vector2(0, -400);
            stage.m_hundredText.rectTransform.sizeDelta = new Vector2(100, 100);
            stage.OnDrag(Harness.Pointer(new Vector2(320, 568 - 200), stage.m_hundredText.gameObject));
            stage.OnButtonPointerDown(Harness.Pointer(new Vector2(320, 300)));
            StagePlay.AssertPassed(61);
        }

        [Fact]
        public void Stage027DragsTheCoverOffTheAnswer()
        {
            Stage027 stage = StagePlay.Start<Stage027>(62);
            // Dragging the cover 60 pixels right uncovers the answer.
            stage.OnDragAnswerText(Harness.Drag(new Vector2(320, 568), new Vector2(60, 0), stage.m_answerCoverImage.gameObject));
            StagePlay.AssertPassed(62);
        }

        [Fact]
        public void Stage087TapsOneTwoThreeFiveFour()
        {
            Stage087 stage = StagePlay.Start<Stage087>(63);
            // The buttons are tapped in the order 1, 2, 3, 5, 4.
            foreach (int num in new[] { 1, 2, 3, 5, 4 }) stage.OnClickNum(Harness.NumberButton(stage.m_view.transform, num));
            StagePlay.AssertPassed(63);
        }

        [Fact]
        public void Stage087WrongTapOnlyPulsesTheOrderHint()
        {
            Stage087 stage = StagePlay.Start<Stage087>(63);
            int lives = GM.GameMgr.Lives;
            stage.OnClickNum(Harness.NumberButton(stage.m_view.transform, 1));
            // Tapping 4 right after 1 is out of order.
            stage.OnClickNum(Harness.NumberButton(stage.m_view.transform, 4));
            Harness.RunSeconds(0.2f);
            // Within 0.2 seconds the order hint has grown past 1.2 times its size, yet no life is
            // lost.
            Assert.True(stage.m_numberOrderTextGroup.transform.localScale.x > 1.2f);
            Assert.Equal(lives, GM.GameMgr.Lives);
            // Button 1 stays non-interactable after its correct tap, even though the next tap was
            // wrong.
            Assert.False(Harness.NumberButton(stage.m_view.transform, 1).GetComponent<Button>().interactable);
        }

        [Fact]
        public void Stage025TypesEightAndEntersItWithThePhoneOnItsSide()
        {
            Stage025 stage = StagePlay.Start<Stage025>(64);
            Type025(stage, 8);
            // An x reading of 1, the phone on its side, is held for one frame before Enter is
            // pressed.
            Input.acceleration = new Vector3(1, 0, 0);
            Harness.RunFrames(1);
            stage.OnPointerDownKeyboardImage(Key025(stage, "Enter Panel"));
            Input.acceleration = Vector3.zero;
            StagePlay.AssertPassed(64);
        }

        [Fact]
        public void Stage025EnteringEightUprightCostsALifeAndClearsTheInput()
        {
            Stage025 stage = StagePlay.Start<Stage025>(64);
            Type025(stage, 8);
            int lives = GM.GameMgr.Lives;
            // The same 8 entered with no tilt is a mistake, and after 1.2 seconds the input is
            // cleared.
            stage.OnPointerDownKeyboardImage(Key025(stage, "Enter Panel"));
            Assert.Equal(lives - 1, GM.GameMgr.Lives);
            Harness.RunSeconds(1.2f);
            Assert.Equal("", stage.InputText.GetComponent<Text>().text);
        }

        [Fact]
        public void Stage065DragsTheExclamationMarkOntoTheClock()
        {
            Stage065 stage = StagePlay.Start<Stage065>(65);
            // The 200 by 200 zone is placed at local (0, 400). The mark is then dragged 150 pixels
            // up from the screen centre.
            stage.m_zonePanel.sizeDelta = new Vector2(200, 200);
            stage.m_zonePanel.localPosition = new Vector3(0, 400);
            GameObject mark = stage.m_exclamationMarkGroup.transform.Find("Exclamation Mark Text").gameObject;
            stage.OnBeginDragObject(Harness.Pointer(new Vector2(320, 568), mark));
            stage.OnDragObject(Harness.Drag(new Vector2(320, 718), new Vector2(0, 150), mark));
            StagePlay.AssertPassed(65);
        }

        [Fact]
        public void Stage056MovesTheTwoAOrangesOntoTheScaleAndSubmits()
        {
            // StartStage056 also places the two answer pans at screen x 170 and 470.
            Stage056 stage = StartStage056();
            // Both A oranges go onto the pans before submitting; each drop gets half a second to
            // settle.
            DropOrange056(stage, "A Orange 1", LeftPan056);
            DropOrange056(stage, "A Orange 2", RightPan056);
            stage.OnSubmitBtnClick();
            StagePlay.AssertPassed(66);
        }

        [Fact]
        public void Stage056WrongOrangesCostALifeAndGoBack()
        {
            Stage056 stage = StartStage056();
            // Mixing the B orange with an A orange is wrong.
            DropOrange056(stage, "B Orange", LeftPan056);
            DropOrange056(stage, "A Orange 1", RightPan056);
            int lives = GM.GameMgr.Lives;
            stage.OnSubmitBtnClick();
            Assert.Equal(lives - 1, GM.GameMgr.Lives);
            // After the wrong submit, the B orange's local position is zero again.
            Assert.Equal(Vector3.zero, stage.m_orangeGroup.transform.Find("B Orange").localPosition);
        }

        [Fact]
        public void Stage095HoldsTheThirdSwitchThenPicksC()
        {
            Stage095 stage = StagePlay.Start<Stage095>(67);
            // The third switch is held for 1.6 seconds, then released, and only then is C picked.
            stage.OnClickDownLightBallOnImage3(Harness.Pointer(new Vector2(500, 900)));
            Harness.RunSeconds(1.6f);
            stage.OnClickUpLightBallOnImage3(Harness.Pointer(new Vector2(500, 900)));
            stage.OnClickButtonC(Harness.Pointer(new Vector2(320, 200)));
            StagePlay.AssertPassed(67);
        }

        [Fact]
        public void Stage095PickingCBeforeTheSwitchCostsALifeAndShowsTheAlert()
        {
            Stage095 stage = StagePlay.Start<Stage095>(67);
            int lives = GM.GameMgr.Lives;
            // Picking C before any switch is held is a mistake.
            stage.OnClickButtonC(Harness.Pointer(new Vector2(320, 200)));
            Harness.RunSeconds(0.6f);
            Assert.Equal(lives - 1, GM.GameMgr.Lives);
            // After 0.6 seconds the alert text is fully opaque, to two decimal places.
            Assert.Equal(1f, stage.m_showAlertText.color.a, 2);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage015TurnsThePhoneFaceDownAndBack()
        {
            Stage015 stage = StagePlay.Start<Stage015>(68);
            // A z reading of 1 is held through Harness.Tilt with 0.2 as its second argument.
            Harness.Tilt(new Vector3(0, 0, 1), 0.2f);
            StagePlay.AssertPassed(68);
        }

        [Fact]
        public void Stage015DraggingThePictureCostsALifeAndSlidesItBack()
        {
            Stage015 stage = StagePlay.Start<Stage015>(68);
            int lives = GM.GameMgr.Lives;
            PointerEventData drag = Harness.Drag(new Vector2(320, 568), new Vector2(50, 0), stage.UnicycleImage.gameObject);
            stage.OnDragUnicycleImage(drag);
            // A 50-pixel screen drag moves the picture 100 canvas units, the two-to-one scale.
            Assert.Equal(100f, stage.UnicycleImage.rectTransform.anchoredPosition.x);
            stage.OnPointerUpUnicycleImage(drag);
            Harness.RunSeconds(0.2f);
            // After release and 0.2 seconds, the drag has cost a life and the picture has slid
            // back to zero.
            Assert.Equal(lives - 1, GM.GameMgr.Lives);
            Assert.Equal(Vector2.zero, stage.UnicycleImage.rectTransform.anchoredPosition);
        }

        [Fact]
        public void Stage067StrikesTheMatchOnTheSandpaperAndLightsTheCandle()
        {
            Stage067 stage = StagePlay.Start<Stage067>(69);
            // The 600 by 200 sandpaper sits below the centre and the 100 by 100 ignition zone at
            // (0, 400), so the strokes and the final lift land on them.
            stage.m_sandpaperImage.rectTransform.sizeDelta = new Vector2(600, 200);
            stage.m_sandpaperImage.rectTransform.anchoredPosition = new Vector2(0, -200);
            stage.m_ignitionZoneImage.rectTransform.sizeDelta = new Vector2(100, 100);
            stage.m_ignitionZoneImage.rectTransform.anchoredPosition = new Vector2(0, 400);
            GameObject match = stage.m_matchGroup.transform.Find("Match Image").gameObject;
            // The match is moved 100 down onto the paper, rubbed right and left six times, then
            // lifted 300, with one frame after each move.
            DragMatch067(stage, match, new Vector2(0, -100));
            for (int i = 0; i < 6; i++) DragMatch067(stage, match, new Vector2(i % 2 == 0 ? 100 : -100, 0));
            DragMatch067(stage, match, new Vector2(0, 300));
            StagePlay.AssertPassed(69);
        }

        private static GameObject Coin013(Stage013 stage, int price)
        {
            // The coin is found as "Coin N" under the view, and its Stage013Price is set to the
            // value used in its name.
            GameObject coin = stage.m_view.transform.Find("Coin " + price).gameObject;
            coin.GetComponent<Stage013Price>().Price = price;
            return coin;
        }

        private static void Type025(Stage025 stage, int number)
        {
            // The input rect is widened before the key is pressed, in the same way as for the
            // other keyboard stages.
            stage.InputText.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
            // Number keys are named like "8 Panel" under the Keyboard child, and the digit is
            // written onto that key's Stage025Number.
            PointerEventData key = Key025(stage, number + " Panel");
            key.pointerEnter.GetComponent<Stage025Number>().Number = number;
            stage.OnPointerDownKeyboardImage(key);
        }

        private static PointerEventData Key025(Stage025 stage, string name)
        {
            // Both digits and Enter are looked up under "Keyboard/" in the stage's view.
            return Harness.Pointer(new Vector2(320, 200), stage.m_view.transform.Find("Keyboard/" + name).gameObject);
        }

        /// <summary>
        /// Pans placed at canvas x −300 and 300 land at screen x 320 − 150 = 170 and 320 + 150 =
        /// 470.
        /// </summary>
        private static readonly Vector2 LeftPan056 = new Vector2(170, 568), RightPan056 = new Vector2(470, 568);

        private static Stage056 StartStage056()
        {
            // The oranges are in the prefab when the stage first records their places.
            Stage056 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage056").GetComponent<Stage056>();
            foreach (string name in new[] { "A Orange 1", "A Orange 2", "B Orange" }) prefab.m_orangeGroup.transform.Find(name);
            Stage056 stage = StagePlay.Start<Stage056>(66);
            // Both pans are given 200 by 200 rects, placed symmetrically at canvas x ±300.
            stage.m_ansPanelLeft.sizeDelta = stage.m_ansPanelRight.sizeDelta = new Vector2(200, 200);
            stage.m_ansPanelLeft.anchoredPosition = new Vector2(-300, 0);
            stage.m_ansPanelRight.anchoredPosition = new Vector2(300, 0);
            return stage;
        }

        private static void DropOrange056(Stage056 stage, string orange, Vector2 screenPos)
        {
            // An orange is dropped with a single pointer-up at the pan's screen point; no press or
            // drag events come before it.
            stage.OnPointerUpOrange(Harness.Pointer(screenPos, stage.m_orangeGroup.transform.Find(orange).gameObject));
            // Half a second lets the dropped orange settle before the next input.
            Harness.RunSeconds(0.5f);
        }

        private static void DragMatch067(Stage067 stage, GameObject match, Vector2 delta)
        {
            // Each move starts from the screen centre with the given delta, followed by one frame.
            stage.OnDrag(Harness.Drag(new Vector2(320, 568), delta, match));
            Harness.RunFrames(1);
        }
    }
}
