/*
 * Drives stages in slots 70 to 89 through their handlers, checking a pass or, for wrong moves,
 * lives, alerts and reset positions. Several tests depend on the two-to-one mapping from canvas to
 * screen about (320, 568) that ScreenOfCanvas computes. Setup helpers change objects before or
 * just after start, such as the prefab egg positions, the match flag, the plug height and the
 * Stage086 panel grid, so the handlers see known places and values. Some stages are passed by
 * calling the wired method directly where a tap would only forward to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Stages070To089Tests
    {
        [Fact]
        public void Stage049DragsTheRightMatchOntoThePanel()
        {
            Stage049 stage = StagePlay.Start<Stage049>(70);
            // RightMatch marks the match and sizes the panel before any pointer event.
            GameObject match = RightMatch(stage);
            Vector2 panel = Harness.ScreenPoint(stage.PassPanel.transform);
            // The match is pressed at (100, 200), then dragged and released on the pass panel's
            // screen point.
            stage.OnPointerDownMatchImage(Harness.Pointer(new Vector2(100, 200), match));
            stage.OnDragMatchImage(Harness.Pointer(panel, match));
            stage.OnPointerUpMatchImage(Harness.Pointer(panel, match));
            StagePlay.AssertPassed(70);
        }

        [Fact]
        public void Stage049RightMatchDroppedOffThePanelCostsALifeAndGoesHome()
        {
            Stage049 stage = StagePlay.Start<Stage049>(70);
            GameObject match = RightMatch(stage);
            // The drop is at (500, 1000), far from the panel, and its pressPosition is set to the
            // earlier press point.
            PointerEventData drop = Harness.Pointer(new Vector2(500, 1000), match);
            drop.pressPosition = new Vector2(100, 200);
            stage.OnPointerDownMatchImage(Harness.Pointer(new Vector2(100, 200), match));
            stage.OnDragMatchImage(drop);
            stage.OnPointerUpMatchImage(drop);
            Harness.RunSeconds(0.5f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // After half a second the misplaced match costs a life and is back at zero.
            Assert.Equal(Vector2.zero, match.GetComponent<RectTransform>().anchoredPosition);
        }

        [Fact]
        public void Stage076CountsUpToThirteenAndPressesOK()
        {
            Stage076 stage = StagePlay.Start<Stage076>(71);
            Image plus = Button076(stage, "Plus Button");
            // Each press of plus is a down and up pair; 13 of them, then OK.
            for (int i = 0; i < 13; i++)
            {
                stage.OnButtonDown(plus);
                stage.OnButtonUp(plus);
            }
            stage.OnButtonDown(Button076(stage, "OK Button"));
            StagePlay.AssertPassed(71);
        }

        [Fact]
        public void Stage039DragsTheWordIntoThePanel()
        {
            Stage039 stage = StagePlay.Start<Stage039>(72);
            stage.m_passPanel.sizeDelta = new Vector2(300, 200);
            stage.m_passPanel.localPosition = new Vector3(0, 400);
            // screen (320, 768) is canvas (0, 400)
            stage.OnDragWord(Harness.Pointer(new Vector2(320, 768), stage.m_answerText.gameObject));
            StagePlay.AssertPassed(72);
        }

        [Fact]
        public void Stage020HoldsBothAces()
        {
            Stage020 stage = StagePlay.Start<Stage020>(73);
            // The second ace is pressed while the first is still held; neither gets a pointer-up.
            stage.OnPointerDownAcePanel1(Harness.Pointer(new Vector2(100, 300), stage.AcePanel1));
            stage.OnPointerDownAcePanel2(Harness.Pointer(new Vector2(500, 300), stage.AcePanel2));
            StagePlay.AssertPassed(73);
        }

        [Fact]
        public void Stage098PinchesTheTrianglesApartAndTapsBoth()
        {
            Stage098 stage = StagePlay.Start<Stage098>(74);
            // Both fills are cleared before the pinch, so whatever fills them afterwards comes
            // from the pinch.
            stage.Triangle1ImageUsImage.GetComponent<Image>().fillAmount = 0;
            stage.Triangle2ImageUsImage.GetComponent<Image>().fillAmount = 0;
            PointerEventData finger1 = Harness.Pointer(new Vector2(280, 568), stage.TouchPanel);
            PointerEventData finger2 = Harness.Pointer(new Vector2(360, 568), stage.TouchPanel);
            stage.OnTouchPanelPointerDown(finger1);
            stage.OnTouchPanelPointerDown(finger2);
            // The fingers go from 80 to 280 pixels apart. Only finger 2 gets OnDrag; finger 1's
            // new position is set on the object it was pressed with.
            finger1.position = new Vector2(180, 568);
            finger2.position = new Vector2(460, 568);
            stage.OnTouchPanelDrag(finger2);
            Harness.RunSeconds(0.5f);
            // After half a second the touch panel is hidden, and only then are both triangles
            // tapped.
            Assert.False(stage.TouchPanel.activeSelf);
            stage.OnClickDownTriangle1Image(Harness.Pointer(new Vector2(100, 568), stage.Triangle1Image));
            stage.OnClickDownTriangle2Image(Harness.Pointer(new Vector2(540, 568), stage.Triangle2Image));
            StagePlay.AssertPassed(74);
        }

        [Fact]
        public void Stage098ReleaseWithoutPinchingCostsALife()
        {
            Stage098 stage = StagePlay.Start<Stage098>(74);
            PointerEventData finger = Harness.Pointer(new Vector2(280, 568), stage.TouchPanel);
            // A single finger pressed and released with no spread is a mistake.
            stage.OnTouchPanelPointerDown(finger);
            stage.OnTouchPanelPointerUp(finger);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage074PressesTheButtonUpsideDown()
        {
            Stage074 stage = StagePlay.Start<Stage074>(75);
            // A y reading of 1, the phone upside down, is held for two frames before the press.
            Input.acceleration = new Vector3(0, 1, 0);
            Harness.RunFrames(2);
            stage.OnClickButtonImage(Harness.Pointer(new Vector2(320, 300), stage.ButtonImage));
            StagePlay.AssertPassed(75);
        }

        [Fact]
        public void Stage074ButtonPressedUprightCostsALife()
        {
            Stage074 stage = StagePlay.Start<Stage074>(75);
            // A y reading of −1 is the phone upright, so the press is a mistake but does not end
            // the game.
            Input.acceleration = new Vector3(0, -1, 0);
            Harness.RunFrames(2);
            stage.OnClickButtonImage(Harness.Pointer(new Vector2(320, 300), stage.ButtonImage));
            Harness.RunSeconds(1f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage022FlicksTheElephantAndItsWordOffScreen()
        {
            Stage022 stage = StagePlay.Start<Stage022>(76);
            // Both objects are renamed so the names the drag handler sees match.
            stage.m_elephantImage.gameObject.name = "Elephant Image";
            stage.m_elephantWordText.gameObject.name = "Elephant Word Text";
            // The elephant is flicked 150 pixels left and its word 150 pixels right.
            stage.OnObjectDrag(Harness.Drag(new Vector2(320, 568), new Vector2(-150, 0), stage.m_elephantImage.gameObject));
            stage.OnObjectDrag(Harness.Drag(new Vector2(320, 568), new Vector2(150, 0), stage.m_elephantWordText.gameObject));
            StagePlay.AssertPassed(76);
        }

        [Fact]
        public void Stage079PushesTheEggsTogetherWithTwoFingers()
        {
            Stage079 stage = StartStage079();
            // Both eggs are held before egg 1 is dragged 250 pixels right.
            stage.OnClickDownEggImage(Harness.Pointer(new Vector2(120, 400), stage.EggImage1));
            stage.OnClickDownEggImage(Harness.Pointer(new Vector2(520, 400), stage.EggImage2));
            stage.OnDragEggImage(Harness.Drag(new Vector2(320, 568), new Vector2(250, 0), stage.EggImage1));
            StagePlay.AssertPassed(77);
        }

        [Fact]
        public void Stage079OneFingerPushesTheOtherEggAway()
        {
            Stage079 stage = StartStage079();
            stage.OnClickDownEggImage(Harness.Pointer(new Vector2(120, 400), stage.EggImage1));
            // With only egg 1 held, the same drag pushes egg 2 to x = 425 within two seconds, and
            // the stage does not pass.
            stage.OnDragEggImage(Harness.Drag(new Vector2(320, 568), new Vector2(250, 0), stage.EggImage1));
            Harness.RunSeconds(2f);
            Assert.Equal(425f, stage.EggImage2.GetComponent<RectTransform>().anchoredPosition.x);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage037PressesTheRightButton()
        {
            Stage037 stage = StagePlay.Start<Stage037>(78);
            // the prefab wires the right button straight to AnswerRight
            stage.AnswerRight();
            StagePlay.AssertPassed(78);
        }

        [Fact]
        public void Stage052TiltsTheOwlAsideAndTapsIt()
        {
            Stage052 stage = StagePlay.Start<Stage052>(79);
            // An x reading of −1 held for one second slides the owl group past x = −1000.
            Input.acceleration = new Vector3(-1, 0, 0);
            Harness.RunSeconds(1f);
            Assert.True(stage.OwlGroup.GetComponent<RectTransform>().anchoredPosition.x < -1000);
            stage.OnPointerDownOwlImage(Harness.Pointer(new Vector2(320, 568), stage.OwlGroup));
            StagePlay.AssertPassed(79);
        }

        [Fact]
        public void Stage048TypesTheCodeAndPressesEnter()
        {
            Stage048 stage = StagePlay.Start<Stage048>(80);
            stage.InputText.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
            // Each key is tapped at its own screen point: 5, 1, 1, 8, 1, then Enter.
            foreach (int digit in new[] { 5, 1, 1, 8, 1 }) PressKey048(stage, Key048(stage, digit));
            PressKey048(stage, stage.m_view.transform.Find("Enter Panel").gameObject);
            StagePlay.AssertPassed(80);
        }

        [Fact]
        public void Stage048WrongCodeCostsALifeAndClearsTheInput()
        {
            Stage048 stage = StagePlay.Start<Stage048>(80);
            stage.InputText.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
            // Entering only 5 is a wrong code; after 1.1 seconds the input is empty.
            PressKey048(stage, Key048(stage, 5));
            PressKey048(stage, stage.m_view.transform.Find("Enter Panel").gameObject);
            Assert.Equal(4, GM.GameMgr.Lives);
            Harness.RunSeconds(1.1f);
            Assert.Equal("", stage.InputText.GetComponent<Text>().text);
        }

        [Fact]
        public void Stage114HoldsTheEyeAndTapsTheCandy()
        {
            Stage114 stage = StagePlay.Start<Stage114>(81);
            // The eye is held, with no pointer-up, while the candy panel is tapped.
            stage.OnPointerDownEye1Image(Harness.Pointer(new Vector2(200, 700), stage.Eye1Image));
            stage.OnPointerDownTouchCandyPanel(Harness.Pointer(new Vector2(320, 300), stage.TouchCandyPanel));
            StagePlay.AssertPassed(81);
        }

        [Fact]
        public void Stage114CandyTappedWithoutTheEyeCostsALifeThenTheCandyReturns()
        {
            Stage114 stage = StagePlay.Start<Stage114>(81);
            // Tapping the candy without the eye is a mistake.
            stage.OnPointerDownTouchCandyPanel(Harness.Pointer(new Vector2(320, 300), stage.TouchCandyPanel));
            Harness.RunSeconds(0.3f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // After 0.3 seconds the candy image is hidden; after three seconds more it is shown
            // again.
            Assert.False(stage.Candy1Image.activeSelf);
            Harness.RunSeconds(3f);
            Assert.True(stage.Candy1Image.activeSelf);
        }

        [Fact]
        public void Stage112ShakesWhileHoldingTheLeftPumpkin()
        {
            Stage112 stage = StagePlay.Start<Stage112>(82);
            // The left pumpkin is held through the whole shake.
            stage.OnPointerDownPumpkinLeftImage();
            Shake();
            StagePlay.AssertPassed(82);
        }

        [Fact]
        public void Stage112ShakingWithoutHoldingCostsALifeAndShowsTheAlert()
        {
            Stage112 stage = StagePlay.Start<Stage112>(82);
            // Shaking with nothing held is a mistake; 1.8 seconds later the alert is fully opaque
            // and the game goes on.
            Shake();
            Harness.RunSeconds(1.8f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.Equal(1f, stage.m_showAlertText.color.a, 2);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage117HoldsTheEyeTiltsThenTurnsThePhoneOver()
        {
            Stage117 stage = StagePlay.Start<Stage117>(83);
            stage.OnPointerDownEyeImage(Harness.Pointer(new Vector2(320, 568), stage.EyeImage));
            // pitch 300°, inside the 270..330 window
            Input.acceleration = new Vector3(0, -0.5f, 0.87f);
            // Five frames let the stage see the tilt before the face-down reading.
            Harness.RunFrames(5);
            // face down: pitch 60°, inside 30..90
            Input.acceleration = new Vector3(0, -0.5f, -0.87f);
            StagePlay.AssertPassed(83);
        }

        [Fact]
        public void Stage117TooLittleTiltShowsTheTryHarderAlert()
        {
            Stage117 stage = StagePlay.Start<Stage117>(83);
            stage.OnPointerDownEyeImage(Harness.Pointer(new Vector2(320, 568), stage.EyeImage));
            // pitch about 342°, inside the 330..360 window
            Input.acceleration = new Vector3(0, -0.9f, 0.3f);
            // After one second of too little tilt the alert shows, and the stage does not end.
            Harness.RunSeconds(1f);
            Assert.Equal(1f, stage.m_showAlertText.color.a, 2);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage111KeepsTheCandyAwayFromTheGhostForFiveSeconds()
        {
            Stage111 stage = StagePlay.Start<Stage111>(84);
            GameObject candyPanel = stage.m_view.transform.Find("Candy Panel").gameObject;
            RectTransform ghost = stage.GhostImage.GetComponent<RectTransform>();
            // Candy Panel is pressed at canvas (550, 860), which is screen (595, 998).
            stage.OnPointerDownImage(Harness.Pointer(ScreenOfCanvas(new Vector2(550, 860)), candyPanel));
            // For 330 frames, each frame drags the candy to the corner of its box opposite the
            // ghost, chosen by the sign of the ghost's x and whether its y is above 80.
            for (int frame = 0; frame < 330; frame++)
            {
                // the corner of the candy's box farthest from the ghost
                Vector2 corner = new Vector2(ghost.anchoredPosition.x > 0 ? -550 : 550, ghost.anchoredPosition.y > 80 ? -700 : 860);
                stage.OnDrapCandyImage(Harness.Pointer(ScreenOfCanvas(corner), candyPanel));
                Harness.RunFrames(1);
            }
            StagePlay.AssertPassed(84);
        }

        [Fact]
        public void Stage111GhostCatchingTheCandyCostsALifeAndResets()
        {
            Stage111 stage = StagePlay.Start<Stage111>(84);
            GameObject candyPanel = stage.m_view.transform.Find("Candy Panel").gameObject;
            // The candy is pressed at canvas (400, 600) and then left still, so the ghost reaches
            // it within half a second.
            stage.OnPointerDownImage(Harness.Pointer(ScreenOfCanvas(new Vector2(400, 600)), candyPanel));
            Harness.RunSeconds(0.5f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.True(stage.ShowAlertText.activeSelf);
            // One second later the candy is back at zero and no longer held.
            Harness.RunSeconds(1f);
            Assert.Equal(Vector2.zero, stage.CandyImage.GetComponent<RectTransform>().anchoredPosition);
            Assert.False(stage.IsHoldCandy);
        }

        [Fact]
        public void Stage116PullsThePlugOutAndPushesItBackIn()
        {
            Stage116 stage = StagePlay.Start<Stage116>(85);
            // Plug116 first places the plug at y = −671.
            GameObject plug = Plug116(stage);
            stage.OnPlugPointerDown(Harness.Pointer(new Vector2(320, 100), plug));
            // The plug is pulled 100 down, given 0.6 seconds, then pushed 150 back up.
            stage.OnPlugDrag(Harness.Drag(new Vector2(320, 0), new Vector2(0, -100), plug));
            Harness.RunSeconds(0.6f);
            stage.OnPlugDrag(Harness.Drag(new Vector2(320, 150), new Vector2(0, 150), plug));
            StagePlay.AssertPassed(85);
        }

        [Fact]
        public void Stage116PushingThePlugInBreaksItAndCostsALife()
        {
            Stage116 stage = StagePlay.Start<Stage116>(85);
            GameObject plug = Plug116(stage);
            stage.OnPlugPointerDown(Harness.Pointer(new Vector2(320, 100), plug));
            // Pushing 100 up with no pull first breaks the plug: it costs a life, shows the broken
            // image and hides the plug.
            stage.OnPlugDrag(Harness.Drag(new Vector2(320, 200), new Vector2(0, 100), plug));
            Harness.RunFrames(1);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.True(stage.m_plugBrokenImage.gameObject.activeSelf);
            Assert.False(plug.activeSelf);
            // After 1.2 seconds the plug is shown again at y = −671.
            Harness.RunSeconds(1.2f);
            Assert.True(plug.activeSelf);
            Assert.Equal(-671f, plug.transform.localPosition.y);
        }

        [Fact]
        public void Stage110EntersLivesPlusFive()
        {
            Stage110 stage = StagePlay.Start<Stage110>(86);
            PointerEventData tap = Harness.Pointer(new Vector2(320, 300));
            // The loop bound rereads Lives on every pass, so the count comes to lives plus five
            // only while pressing plus leaves lives unchanged.
            for (int i = 0; i < GM.GameMgr.Lives + 5; i++) stage.OnPlusButton(tap);
            stage.OnOKButton(tap);
            StagePlay.AssertPassed(86);
        }

        [Fact]
        public void Stage110WrongCountCostsALifeAndResetsTheCounter()
        {
            Stage110 stage = StagePlay.Start<Stage110>(86);
            PointerEventData tap = Harness.Pointer(new Vector2(320, 300));
            // A single plus then OK is the wrong count; three seconds later the counter reads "0".
            stage.OnPlusButton(tap);
            stage.OnOKButton(tap);
            Harness.RunSeconds(3f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.Equal("0", stage.m_numberText.text);
        }

        [Fact]
        public void Stage108TurnsThePhoneOverAndShakes()
        {
            Stage108 stage = StagePlay.Start<Stage108>(87);
            // A y reading of 2 is held for 0.6 seconds as the shake, then y settles at 1 with the
            // phone upside down.
            Input.acceleration = new Vector3(0, 2, 0);
            Harness.RunSeconds(0.6f);
            Input.acceleration = new Vector3(0, 1, 0);
            StagePlay.AssertPassed(87);
        }

        [Fact]
        public void Stage108TappingABatCostsALifeAndShowsTheAlert()
        {
            Stage108 stage = StagePlay.Start<Stage108>(87);
            // Tapping a bat costs a life, and after 0.6 seconds the alert is fully opaque.
            stage.OnPointerDownBatImage(Harness.Pointer(new Vector2(320, 900), stage.BatImage1));
            Harness.RunSeconds(0.6f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.Equal(1f, stage.m_showAlertText.color.a, 2);
        }

        [Fact]
        public void Stage105DragsTheSkeletonAsideAndTapsWhatItHid()
        {
            Stage105 stage = StagePlay.Start<Stage105>(88);
            GameObject skeleton = stage.m_view.transform.Find("Skeleton Image").gameObject;
            // The skeleton is pressed at the centre and dragged and released at (550, 900) before
            // the hidden item is used.
            stage.OnSkeletonPointerDown(Harness.Pointer(new Vector2(320, 568), skeleton));
            stage.OnSkeletonDrag(Harness.Pointer(new Vector2(550, 900), skeleton));
            stage.OnSkeletonPointerUp(Harness.Pointer(new Vector2(550, 900), skeleton));
            // the prefab wires DelayPassStage to what the skeleton hid
            stage.DelayPassStage();
            StagePlay.AssertPassed(88);
        }

        [Fact]
        public void Stage105ReleasingJackCostsALifeAndSendsHimBack()
        {
            Stage105 stage = StagePlay.Start<Stage105>(88);
            GameObject jack = stage.m_jackImage.gameObject;
            // m_jackImage is renamed "Jack Image" so the skeleton handlers treat it as Jack.
            jack.name = "Jack Image";
            stage.OnSkeletonPointerDown(Harness.Pointer(new Vector2(320, 568), jack));
            stage.OnSkeletonDrag(Harness.Pointer(new Vector2(550, 900), jack));
            stage.OnSkeletonPointerUp(Harness.Pointer(new Vector2(550, 900), jack));
            // Releasing Jack costs a life and puts him back at local zero.
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.Equal(Vector3.zero, jack.transform.localPosition);
        }

        [Fact]
        public void Stage086PlacesTheBlocksForASumAndSubmits()
        {
            Stage086 stage = StagePlay.Start<Stage086>(89);
            // Read in rows of three, the blocks make 123 + 456 = 579.
            Place086(stage, 1, 2, 3, 4, 5, 6, 5, 7, 9);
            stage.OnPointerDownCapsuleBtnImage(Harness.Pointer(new Vector2(320, 100), stage.CapsuleBtnImage));
            StagePlay.AssertPassed(89);
        }

        [Fact]
        public void Stage086WrongSumCostsALifeAndDisablesSubmit()
        {
            Stage086 stage = StagePlay.Start<Stage086>(89);
            // The last block is 8, so the rows read 123 + 456 = 578, which is wrong.
            Place086(stage, 1, 2, 3, 4, 5, 6, 5, 7, 8);
            // Submit can be hit before the wrong answer, and stops taking raycasts after it.
            Assert.True(stage.CapsuleBtnImage.GetComponent<Image>().raycastTarget);
            stage.OnPointerDownCapsuleBtnImage(Harness.Pointer(new Vector2(320, 100), stage.CapsuleBtnImage));
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.False(stage.CapsuleBtnImage.GetComponent<Image>().raycastTarget);
        }

        /// <summary>
        /// Halves a canvas point and adds the screen centre; for example, canvas (550, 860) becomes
        /// screen (550/2 + 320, 860/2 + 568) = (595, 998).
        /// </summary>
        private static Vector2 ScreenOfCanvas(Vector2 canvasPoint)
        {
            return canvasPoint / 2f + new Vector2(320, 568);
        }

        /// <summary>
        /// Sizes the pass panel to 200 by 200, finds "Right Match", sets IsRightMatch on it and
        /// runs one frame before returning it.
        /// </summary>
        private static GameObject RightMatch(Stage049 stage)
        {
            stage.PassPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
            GameObject match = stage.m_view.transform.Find("Right Match").gameObject;
            match.GetComponent<Stage049Match>().IsRightMatch = true;
            Harness.RunFrames(1);
            return match;
        }

        private static Image Button076(Stage076 stage, string name)
        {
            return stage.m_view.transform.Find(name).GetComponent<Image>();
        }

        /// <summary>
        /// The eggs are placed on the loaded prefab asset, at x −400 and 400, before the stage is
        /// started.
        /// </summary>
        private static Stage079 StartStage079()
        {
            Stage079 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage079").GetComponent<Stage079>();
            prefab.EggImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-400, 0);
            prefab.EggImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 0);
            return StagePlay.Start<Stage079>(77);
        }

        private static GameObject Key048(Stage048 stage, int digit)
        {
            // The key is found as "Key N" under the view, and its Stage048Number is set to that
            // digit.
            GameObject key = stage.m_view.transform.Find("Key " + digit).gameObject;
            key.GetComponent<Stage048Number>().Number = digit;
            return key;
        }

        private static void PressKey048(Stage048 stage, GameObject key)
        {
            // The tap lands on the key's own screen point, with the key as target.
            stage.OnPointerDownKeyboardImage(Harness.Pointer(Harness.ScreenPoint(key.transform), key));
        }

        /// <summary>
        /// A y reading of 3 is held for 0.4 seconds, then y −1 for two frames.
        /// </summary>
        private static void Shake()
        {
            Input.acceleration = new Vector3(0, 3, 0);
            Harness.RunSeconds(0.4f);
            Input.acceleration = new Vector3(0, -1, 0);
            Harness.RunFrames(2);
        }

        private static GameObject Plug116(Stage116 stage)
        {
            GameObject plug = stage.m_plugImage.gameObject;
            // The plug starts at y = −671, the height the break test later expects it to return
            // to.
            plug.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -671);
            return plug;
        }

        /// <summary>
        /// Nine panels in three rows of three, and a block of each number dragged onto them in turn.
        /// </summary>
        private static void Place086(Stage086 stage, params int[] nums)
        {
            GameObject[] blocks = new GameObject[nums.Length];
            for (int i = 0; i < nums.Length; i++)
            {
                RectTransform panel = stage.PanelGroup.transform.GetChild(i).GetComponent<RectTransform>();
                panel.sizeDelta = new Vector2(100, 100);
                // Panel i goes in column i % 3 and row i / 3: x is −150, 0 or 150 and y is 300,
                // 100 or −100. For example, i = 5 gives (150, 100).
                panel.anchoredPosition = new Vector2((i % 3) * 150 - 150, 300 - (i / 3) * 200);
                panel.GetComponent<Stage086Panel>();
                blocks[i] = stage.BlockGroup.transform.GetChild(i).gameObject;
                // Blocks start in a line at y = −800, from x = −400 for block 0 up to x = 400 for
                // block 8. Their numbers are set and PutPanel is cleared.
                blocks[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 100 - 400, -800);
                blocks[i].GetComponent<Stage086Block>().Num = nums[i];
                blocks[i].GetComponent<Stage086Block>().PutPanel = null;
            }
            // One frame runs so the new positions are in place before ScreenPoint reads them.
            Harness.RunFrames(1);
            for (int i = 0; i < nums.Length; i++)
            {
                Vector2 target = Harness.ScreenPoint(stage.PanelGroup.transform.GetChild(i));
                // Each block is pressed at its own screen point, then dragged and released on
                // panel i, in index order.
                stage.OnPointerDownBlockImage(Harness.Pointer(Harness.ScreenPoint(blocks[i].transform), blocks[i]));
                stage.OnDragBlockImage(Harness.Pointer(target, blocks[i]));
                stage.OnPointerUpBlockImage(Harness.Pointer(target, blocks[i]));
            }
        }
    }
}
