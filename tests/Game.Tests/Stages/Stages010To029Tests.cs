/*
 * Covers the stages at play orders 10 through 29, in the same style: each test starts the stage
 * for its order, calls its handlers with Harness pointer events, touches, tilt or acceleration,
 * and ends in StagePlay.AssertPassed or in checks of a lost life and a reset. Many stages are set
 * up before input: panels are moved or resized, children are renamed, counters are set to "0", and
 * component lists are filled so the stage can find its parts by name and take synthetic positions.
 * Stage057 is the exception: its prefab is edited before Start instead of its live copy
 * afterwards. The static helpers at the end do this setup for their stage, and two of them
 * (Boxes096, Balloons094) also return the objects in the order the tests tap them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Stages010To029Tests
    {
        /// <summary>
        /// Shared press point for taps whose position does not matter, and the origin the drag
        /// helpers measure from.
        /// </summary>
        static readonly Vector2 Centre = new Vector2(320, 568);

        [Fact]
        public void Stage001ScratchesTheCardAndTakesTheCoins()
        {
            Stage001 stage = StagePlay.Start<Stage001>(10);
            // Coins are read before scratching, so the gain can be checked as an exact difference.
            int coins = OG.Datastore.GameDb.TotalCoins;
            // Sixty drag events, one pixel apart along x starting at Centre, scratch the card.
            for (int i = 0; i < 60; i++) stage.OnDrag(Harness.Pointer(Centre + new Vector2(i, 0)));
            Harness.RunSeconds(3f);
            // The gain must equal the remote config's coin value for this stage, and the
            // explanation group must be showing before its OK is pressed.
            Assert.Equal(coins + OG.Remote.Config.PassStage001CoinValue, OG.Datastore.GameDb.TotalCoins);
            Assert.True(stage.CoinExplainGroup.activeSelf);
            stage.OnCoinExplainOKBtnDown();
            StagePlay.AssertPassed(10);
        }

        [Fact]
        public void Stage083TapsTheFrame()
        {
            Stage083 stage = StagePlay.Start<Stage083>(11);
            stage.OnPointerDownFrameImage(Harness.Pointer(Centre, stage.FrameImage));
            StagePlay.AssertPassed(11);
        }

        [Fact]
        public void Stage004PullsCatAndDogApartWithTwoFingers()
        {
            Stage004 stage = StagePlay.Start<Stage004>(12);
            // Both pointers start 40 px apart (x 300 and 340) on the touch panel.
            PointerEventData left = Harness.Pointer(new Vector2(300, 568), stage.TouchPanel);
            PointerEventData right = Harness.Pointer(new Vector2(340, 568), stage.TouchPanel);
            // Input.touches lists the same two fingers, so the stage sees two touches at once
            // while the pointer events arrive.
            Input.touches = new[] { new Touch { fingerId = 0, position = left.position }, new Touch { fingerId = 1, position = right.position } };
            stage.OnPointerDown(left);
            stage.OnPointerDown(right);
            // Moving the fingers to x 220 and 420 widens the gap from 40 px to 200 px. A single
            // drag event on the right finger is then sent.
            left.position = new Vector2(220, 568);
            right.position = new Vector2(420, 568);
            stage.OnDrag(right);
            // Touches are cleared before AssertPassed runs frames, so no finger stays down
            // afterwards.
            Input.touches = null;
            StagePlay.AssertPassed(12);
        }

        [Fact]
        public void Stage002ShakesTheBottleUpsideDown()
        {
            StagePlay.Start<Stage002>(13);
            // A y tilt of 2.5 is held for 1 s through Harness.Tilt.
            Harness.Tilt(new Vector3(0, 2.5f, 0), 1f);
            StagePlay.AssertPassed(13);
        }

        [Fact]
        public void Stage102TapsInOrderWithTheTimeCornerThird()
        {
            Stage102 stage = StagePlay.Start<Stage102>(14);
            // Numbers 1 and 2 are tapped by image. The third step is a touch in the play-time
            // corner, and then 4 and 5 follow.
            Tap102(stage, stage.m_number01Image.gameObject);
            Tap102(stage, stage.m_number02Image.gameObject);
            // canvas x >= 450, y >= 946: the play-time corner
            Input.touches = new[] { new Touch { position = new Vector2(600, 1100) } };
            // The corner touch is held for two frames and then removed before the next tap.
            Harness.RunFrames(2);
            Input.touches = null;
            Tap102(stage, stage.m_number04Image.gameObject);
            // Number 5 is found by name under the stage view, not through a field.
            Tap102(stage, stage.m_view.transform.Find("Number 05 Image").gameObject);
            StagePlay.AssertPassed(14);
        }

        [Fact]
        public void Stage102WrongTapRestartsTheCount()
        {
            Stage102 stage = StagePlay.Start<Stage102>(14);
            Tap102(stage, stage.m_number01Image.gameObject);
            // Tapping 3 straight after 1 skips 2. The counter text is filled at once and empty
            // again 1.6 s later, after the life is lost.
            Tap102(stage, stage.m_number03Image.gameObject);
            Assert.NotEmpty(stage.m_counterText.text);
            Harness.RunSeconds(1.6f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.Empty(stage.m_counterText.text);
        }

        [Fact]
        public void Stage078DropsTheWordInTheBoxThenTilts()
        {
            Stage078 stage = StagePlay.Start<Stage078>(15);
            // The box zone is moved to (0, -300) and sized 400 by 400, so the drop point (320,
            // 418) below counts as inside it.
            stage.m_boxZonePanel.anchoredPosition = new Vector2(0, -300);
            stage.m_boxZonePanel.sizeDelta = new Vector2(400, 400);
            // The dragged word is the first child of the second question text group. One
            // begin-drag and one drag carry it to the box.
            PointerEventData drag = Harness.Pointer(new Vector2(320, 418), stage.m_question02TextGroup.transform.GetChild(0).gameObject);
            stage.OnBeginDrag(drag);
            stage.OnDrag(drag);
            Harness.RunSeconds(1.2f);
            // After the 1.2 s settle, the acceleration of y = 0.6 stays set while AssertPassed
            // runs.
            Input.acceleration = new Vector3(0, 0.6f, 0);
            StagePlay.AssertPassed(15);
        }

        [Fact]
        public void Stage029LightsTheMiddleCandleAndTiltsTheFlameOver()
        {
            Stage029 stage = StagePlay.Start<Stage029>(16);
            LayCandles(stage);
            // Only the middle candle is lit with the match, and its flame must be on before the
            // tilt.
            DragMatchTo(stage, stage.m_ignitionOnCandleBPanel);
            Assert.True(stage.m_fireOnCandleB.activeSelf);
            // Tilting along +x lays the middle flame over toward candle C; LayCandles puts the lit
            // panel at each flame tip.
            Input.acceleration = new Vector3(1, 0, 0);
            StagePlay.AssertPassed(16);
        }

        [Fact]
        public void Stage029SpreadingFromASideCandleFailsAndResets()
        {
            Stage029 stage = StagePlay.Start<Stage029>(16);
            LayCandles(stage);
            // Lighting candle A and tilting along -x starts from a side candle, which is the
            // losing case.
            DragMatchTo(stage, stage.m_ignitionOnCandleAPanel);
            Input.acceleration = new Vector3(-1, 0, 0);
            Harness.RunSeconds(0.5f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // After a further 1 s, candle A's flame is out and the match group is back, ready for
            // another try.
            Harness.RunSeconds(1f);
            Assert.False(stage.m_fireOnCandleA.activeSelf);
            Assert.True(stage.m_matchGroup.activeSelf);
        }

        [Fact]
        public void Stage005TapsTheNumbersInOrder()
        {
            Stage005 stage = StagePlay.Start<Stage005>(17);
            // The numbers are pressed in this exact order: 20, 14, 9, 43, 45, 10.
            // Harness.NumberButton finds each button under the view.
            foreach (int n in new[] { 20, 14, 9, 43, 45, 10 }) stage.OnClickNum(Harness.NumberButton(stage.m_view.transform, n));
            StagePlay.AssertPassed(17);
        }

        [Fact]
        public void Stage005WrongNumberResetsTheBoard()
        {
            Stage005 stage = StagePlay.Start<Stage005>(17);
            GameObject first = Harness.NumberButton(stage.m_view.transform, 20);
            stage.OnClickNum(first);
            // Pressing 9 right after 20 is out of order. It costs a life at once, and the first
            // button stays non-interactable until the board resets about 2 s later.
            stage.OnClickNum(Harness.NumberButton(stage.m_view.transform, 9));
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.False(first.GetComponent<Button>().interactable);
            Harness.RunSeconds(2.1f);
            Assert.True(first.GetComponent<Button>().interactable);
        }

        [Fact]
        public void Stage008RaisesBothHands()
        {
            Stage008 stage = StagePlay.Start<Stage008>(18);
            // Both hands are dragged 30 px up before the pointer-up on the mum's hand ends the
            // gesture.
            stage.OnDragHandImage(RaisedBy(stage.MumHandImage, 30));
            stage.OnDragHandImage(RaisedBy(stage.FianceHandImage, 30));
            stage.OnPointerUpHandImage(RaisedBy(stage.MumHandImage, 30));
            StagePlay.AssertPassed(18);
        }

        [Fact]
        public void Stage008RaisingOneHandAloneIsWrong()
        {
            Stage008 stage = StagePlay.Start<Stage008>(18);
            // Raising and releasing only the mum's hand costs a life, and that hand's isDragUp
            // flag ends up false.
            stage.OnDragHandImage(RaisedBy(stage.MumHandImage, 30));
            stage.OnPointerUpHandImage(RaisedBy(stage.MumHandImage, 30));
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.False(stage.MumHandImage.GetComponent<Stage008Hand>().isDragUp);
        }

        [Fact]
        public void Stage077SwitchesOnTheLeftBulbsAndDragsTheRightOneOut()
        {
            Stage077 stage = StagePlay.Start<Stage077>(19);
            Transform middleRightSwitch = stage.m_view.transform.Find("Switch 03 Group");
            // The switch group's second child is hidden and its first child is pressed. That turns
            // on the switch found by the name "Switch 03 Group".
            middleRightSwitch.GetChild(1).gameObject.SetActive(false);
            stage.OnSwitchPointerDown(Harness.Pointer(Centre, middleRightSwitch.GetChild(0).gameObject));
            GameObject bulb = stage.m_bulb03Group.transform.GetChild(0).gameObject;
            // The third bulb is pressed at Centre and then dragged twice to x 600, which takes it
            // out to the right.
            stage.OnBulbPointerDown(Harness.Pointer(Centre, bulb));
            stage.OnBulbDrag(Harness.Pointer(new Vector2(600, 568), bulb));
            stage.OnBulbDrag(Harness.Pointer(new Vector2(600, 568), bulb));
            StagePlay.AssertPassed(19);
        }

        [Fact]
        public void Stage033CountsOne()
        {
            Stage033 stage = StagePlay.Start<Stage033>(20);
            // The counter is forced to "0" so that one plus makes it read 1 before OK is pressed.
            stage.CountText.GetComponent<Text>().text = "0";
            stage.OnPointerDownPlusRoundBtnImage(Harness.Pointer(Centre));
            stage.OnPointerDownOKCapsuleBtnImage(Harness.Pointer(Centre));
            StagePlay.AssertPassed(20);
        }

        [Fact]
        public void Stage033WrongCountGoesBackToZero()
        {
            Stage033 stage = StagePlay.Start<Stage033>(20);
            Text count = stage.CountText.GetComponent<Text>();
            count.text = "0";
            stage.OnPointerDownPlusRoundBtnImage(Harness.Pointer(Centre));
            // Two pluses from "0" give 2, a wrong count. The counter reads "0" again after 1.1 s.
            stage.OnPointerDownPlusRoundBtnImage(Harness.Pointer(Centre));
            stage.OnPointerDownOKCapsuleBtnImage(Harness.Pointer(Centre));
            Assert.Equal(4, GM.GameMgr.Lives);
            Harness.RunSeconds(1.1f);
            Assert.Equal("0", count.text);
        }

        [Fact]
        public void Stage031ShakesTheTreeAndCountsSevenApples()
        {
            Stage031 stage = StagePlay.Start<Stage031>(21);
            // An x tilt of 2 held for 1 s shakes the tree before seven apples are counted.
            Harness.Tilt(new Vector3(2f, 0, 0), 1f);
            for (int i = 0; i < 7; i++) stage.OnPlusButton();
            stage.OnOKButton();
            StagePlay.AssertPassed(21);
        }

        [Fact]
        public void Stage031AnsweringBeforeShakingIsWrong()
        {
            Stage031 stage = StagePlay.Start<Stage031>(21);
            // The same seven-count without a shake costs a life, and the alert text is almost
            // fully opaque 0.6 s later.
            for (int i = 0; i < 7; i++) stage.OnPlusButton();
            stage.OnOKButton();
            Harness.RunSeconds(0.6f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.True(stage.m_showAlertText.color.a > 0.9f);
        }

        [Fact]
        public void Stage096OpensTheBoxesInOrderWithTheSecondGift()
        {
            Stage096 stage = StagePlay.Start<Stage096>(22);
            // Boxes are tapped in the order Boxes096 returns, each through its first child as the
            // pointer target.
            foreach (GameObject box in Boxes096(stage)) stage.OnBoxPointerDown(Harness.Pointer(Centre, box.transform.GetChild(0).gameObject));
            StagePlay.AssertPassed(22);
        }

        [Fact]
        public void Stage096WrongBoxClosesThemAll()
        {
            Stage096 stage = StagePlay.Start<Stage096>(22);
            GameObject[] boxes = Boxes096(stage);
            stage.OnBoxPointerDown(Harness.Pointer(Centre, boxes[0].transform.GetChild(0).gameObject));
            Assert.False(boxes[0].activeSelf);
            // After box 01 is opened and hidden, tapping box 03 skips box 02. It costs a life and
            // shows box 01 again.
            stage.OnBoxPointerDown(Harness.Pointer(Centre, boxes[2].transform.GetChild(0).gameObject));
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.True(boxes[0].activeSelf);
        }

        [Fact]
        public void Stage019PressesTheAnswerButton()
        {
            Stage019 stage = StagePlay.Start<Stage019>(23);
            stage.PassStageButtonChange();
            StagePlay.AssertPassed(23);
        }

        [Fact]
        public void Stage057LuresTheMosquitoIntoTheZapper()
        {
            // LayMosquito changes the loaded prefab, not a live stage, so it is called before
            // Start.
            LayMosquito();
            Stage057 stage = StagePlay.Start<Stage057>(24);
            // the touch behind the zapper: canvas (320, 664)
            stage.OnAttractTouchPanelPointerDown(Harness.Pointer(new Vector2(480, 900)));
            // Tapping the falling mosquito after the pass costs no life.
            Harness.RunUntil(() => stage.IsGameOver);
            stage.OnMosquitoPointerDown();
            Harness.RunSeconds(2.5f);
            // Five lives are left, so the tap after the pass changed nothing.
            Assert.Equal(5, GM.GameMgr.Lives);
            StagePlay.AssertPassed(24);
        }

        [Fact]
        public void Stage057TouchingTheMosquitoIsWrong()
        {
            LayMosquito();
            Stage057 stage = StagePlay.Start<Stage057>(24);
            // Touching the mosquito directly costs a life and shows its heart-eye image.
            stage.OnMosquitoPointerDown();
            Harness.RunSeconds(0.5f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.True(stage.m_mosquitoHeartEyeImage.gameObject.activeSelf);
        }

        [Fact]
        public void Stage032PressesGreenThriceYellowFourTimesAndYellowAfterTheGrey()
        {
            Stage032 stage = StagePlay.Start<Stage032>(25);
            // Both buttons go through Button032 so they sit under the view with their counters at
            // "0".
            GameObject green = Button032(stage, stage.m_view.transform.Find("Green Button").gameObject);
            GameObject yellow = Button032(stage, stage.YellowButton);
            for (int i = 0; i < 3; i++) stage.OnClickUpButton(Harness.Pointer(Centre, green));
            // Green is pressed three times and yellow four. Then 2.1 s is run before the final
            // yellow press.
            for (int i = 0; i < 4; i++) stage.OnClickUpButton(Harness.Pointer(Centre, yellow));
            Harness.RunSeconds(2.1f);
            stage.OnClickUpButton(Harness.Pointer(Centre, yellow));
            StagePlay.AssertPassed(25);
        }

        [Fact]
        public void Stage032WrongButtonResetsTheCounters()
        {
            Stage032 stage = StagePlay.Start<Stage032>(25);
            GameObject green = Button032(stage, stage.m_view.transform.Find("Green Button").gameObject);
            GameObject yellow = Button032(stage, stage.YellowButton);
            stage.OnClickUpButton(Harness.Pointer(Centre, green));
            // Yellow straight after a single green is wrong. It costs a life, and green's counter
            // reads "0" again after 0.6 s.
            stage.OnClickUpButton(Harness.Pointer(Centre, yellow));
            Assert.Equal(4, GM.GameMgr.Lives);
            Harness.RunSeconds(0.6f);
            Assert.Equal("0", green.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        }

        [Fact]
        public void Stage010MovesAnOwlAndAnswersNine()
        {
            Stage010 stage = StagePlay.Start<Stage010>(26);
            // The first owl is dragged 50 px right of Centre and dropped, and then 9 is answered.
            stage.OnOwlDrop(Harness.Drag(Centre, new Vector2(50, 0), stage.Owls.transform.GetChild(0).gameObject));
            stage.CheckIsPass(Harness.NumberButton(stage.m_buttonGroup.transform, 9));
            StagePlay.AssertPassed(26);
        }

        [Fact]
        public void Stage010NineWithoutMovingAnOwlIsAGuess()
        {
            Stage010 stage = StagePlay.Start<Stage010>(26);
            // Answering 9 without moving an owl costs a life and shows the
            // Stage010_NoGuessingAlertText alert one frame later.
            stage.CheckIsPass(Harness.NumberButton(stage.m_buttonGroup.transform, 9));
            Assert.Equal(4, GM.GameMgr.Lives);
            Harness.RunFrames(1);
            Assert.Equal("Stage010_NoGuessingAlertText", stage.m_showAlertText.text);
        }

        [Fact]
        public void Stage094PopsThreeBalloonsOnTheSpikes()
        {
            Stage094 stage = StagePlay.Start<Stage094>(27);
            // The spike panel is made 1000 by 1000, and its screen point becomes the drop target
            // for every balloon.
            stage.m_acupuncturePanel.sizeDelta = new Vector2(1000, 1000);
            Vector2 spikes = Harness.ScreenPoint(stage.m_acupuncturePanel);
            foreach (GameObject balloon in Balloons094(stage))
            {
                // Each balloon is dragged onto the spikes through its first child, with 0.4 s
                // after each one. The blue balloon is not among the three.
                stage.OnDragBalloon(Harness.Pointer(spikes, balloon.transform.GetChild(0).gameObject));
                Harness.RunSeconds(0.4f);
            }
            StagePlay.AssertPassed(27);
        }

        [Fact]
        public void Stage094ReleasingABalloonElsewhereSendsItHome()
        {
            Stage094 stage = StagePlay.Start<Stage094>(27);
            stage.m_acupuncturePanel.sizeDelta = new Vector2(1000, 1000);
            GameObject red = Balloons094(stage)[0];
            // The red balloon is dragged to (100, 900), away from the spikes, so it leaves its
            // local origin.
            PointerEventData drag = Harness.Pointer(new Vector2(100, 900), red.transform.GetChild(0).gameObject);
            stage.OnDragBalloon(drag);
            Assert.NotEqual(Vector3.zero, red.transform.localPosition);
            // Releasing it there puts it back at the local origin and costs a life.
            stage.OnPointerUp(drag);
            Assert.Equal(Vector3.zero, red.transform.localPosition);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage073PinchesThePhoneSmall()
        {
            // The two touches start 100 px apart and are held for 0.5 s. They are cleared before
            // AssertPassed.
            StagePlay.Start<Stage073>(28);
            // each frame the fingers are 20 px closer than the frame before
            Input.touches = new[]
            {
                new Touch { fingerId = 0, position = new Vector2(270, 568), deltaPosition = new Vector2(10, 0) },
                new Touch { fingerId = 1, position = new Vector2(370, 568), deltaPosition = new Vector2(-10, 0) }
            };
            Harness.RunSeconds(0.5f);
            Input.touches = null;
            StagePlay.AssertPassed(28);
        }

        [Fact]
        public void Stage085RemovesTheEightRightMatches()
        {
            Stage085 stage = StagePlay.Start<Stage085>(29);
            LayMatches(stage);
            // Each of the eight right matches is removed through its first child, and then the
            // capsule button checks the answer.
            foreach (Stage085Match match in stage.RightMatch) stage.OnPointerDownMatchGroup(Harness.Pointer(Centre, match.transform.GetChild(0).gameObject));
            stage.OnPointerDownCapsuleBtnImage(Harness.Pointer(Centre));
            StagePlay.AssertPassed(29);
        }

        [Fact]
        public void Stage085WrongMatchesAreAllPutBack()
        {
            Stage085 stage = StagePlay.Start<Stage085>(29);
            LayMatches(stage);
            Image wrong = stage.WrongMatch[0].GetComponent<Image>();
            // A tapped wrong match changes color away from white. The check costs a life, and
            // after 1.1 s the color is white again, which shows the match was put back.
            stage.OnPointerDownMatchGroup(Harness.Pointer(Centre, wrong.transform.GetChild(0).gameObject));
            Assert.NotEqual(Color.white, wrong.color);
            stage.OnPointerDownCapsuleBtnImage(Harness.Pointer(Centre));
            Assert.Equal(4, GM.GameMgr.Lives);
            Harness.RunSeconds(1.1f);
            Assert.Equal(Color.white, wrong.color);
        }

        /// <summary>
        /// Taps a number at Centre; Stage102 reads which number was tapped from the pointer target.
        /// </summary>
        static void Tap102(Stage102 stage, GameObject number)
        {
            stage.OnPointerDown(Harness.Pointer(Centre, number));
        }

        /// <summary>
        /// Candles A, B, C 300 apart; each flame's lit panel at its tip, 300 up, so a flame laid flat
        /// by a full tilt reaches the next candle's ignition panel.
        /// </summary>
        static void LayCandles(Stage029 stage)
        {
            GameObject[] flames = { stage.m_fireOnCandleA, stage.m_fireOnCandleB, stage.m_fireOnCandleC };
            RectTransform[] lit = { stage.m_litOnFireAPanel, stage.m_litOnFireBPanel, stage.m_litOnFireCPanel };
            RectTransform[] ignition = { stage.m_ignitionOnCandleAPanel, stage.m_ignitionOnCandleBPanel, stage.m_ignitionOnCandleCPanel };
            for (int i = 0; i < 3; i++)
            {
                // Worked positions: the wicks sit at x = -300, 0, 300 with y = -200. Each candle's
                // flame and ignition panel are placed on its wick.
                Vector3 wick = new Vector3(-300 + 300 * i, -200, 0);
                flames[i].transform.position = wick;
                ignition[i].position = wick;
                // At 8000 by 8000, each ignition panel is far wider than the 300 spacing between
                // candles.
                ignition[i].sizeDelta = new Vector2(8000, 8000);
                // Each lit panel is reparented to its flame and placed 300 up, at the flame tip,
                // so it moves with the flame when the flame tilts.
                lit[i].SetParent(flames[i].transform, false);
                lit[i].localPosition = new Vector3(0, 300, 0);
            }
        }

        static void DragMatchTo(Stage029 stage, RectTransform ignition)
        {
            Transform matchFire = stage.m_matchGroup.transform.Find("Fire Panel");
            // The drag offset is half the world-space gap from the match's Fire Panel to the
            // target ignition panel, measured from Centre, with the Match Image as the drag
            // target.
            stage.OnMatchDrag(Harness.Drag(Centre, (Vector2)(ignition.position - matchFire.position) / 2f, stage.m_matchGroup.transform.Find("Match Image").gameObject));
        }

        /// <summary>
        /// The prefab's layout, before the stage starts watching it: the detect panel rides on the
        /// mosquito, which waits away from the zapper's hit panel.
        /// </summary>
        static void LayMosquito()
        {
            // The prefab is loaded through Resources and edited in place. The mosquito is moved to
            // (-300, -400).
            Stage057 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage057").GetComponent<Stage057>();
            prefab.m_mosquitoGroup.transform.localPosition = new Vector3(-300, -400);
            // The detect panel becomes a child of the mosquito group so it follows the mosquito.
            prefab.m_detectPanel.SetParent(prefab.m_mosquitoGroup.transform, false);
            // The zapper's hit panel moves up to the mosquito group's parent, at (320, 664), and
            // is sized 20000 square.
            prefab.m_hitMosquitoKillerPanel.SetParent(prefab.m_mosquitoGroup.transform.parent, false);
            prefab.m_hitMosquitoKillerPanel.anchoredPosition = new Vector2(320, 664);
            prefab.m_hitMosquitoKillerPanel.sizeDelta = new Vector2(20000, 20000);
        }

        /// <summary>
        /// A drag on the hand from its press point up by `pixels` on screen.
        /// </summary>
        static PointerEventData RaisedBy(GameObject hand, float pixels)
        {
            // For 30 px the pointer is at (320, 598) while pressPosition stays at Centre (320,
            // 568), a drag straight up.
            PointerEventData data = Harness.Pointer(Centre + new Vector2(0, pixels), hand);
            data.pressPosition = Centre;
            return data;
        }

        static GameObject[] Boxes096(Stage096 stage)
        {
            // The fourth slot holds the view's "Gift 2 Group" instead of box 04, so the tap order
            // is box 01, 02, 03, gift 2, box 05.
            GameObject[] boxes = { stage.m_box01Group, stage.m_box02Group, stage.m_box03Group, stage.m_view.transform.Find("Gift 2 Group").gameObject, stage.m_box05Group };
            string[] names = { "Box 01 Group", "Box 02 Group", "Box 03 Group", "Gift 2 Group", "Box 05 Group" };
            for (int i = 0; i < boxes.Length; i++) boxes[i].name = names[i];
            // Box 04 is renamed but left out of the returned order.
            stage.m_box04Group.name = "Box 04 Group";
            return boxes;
        }

        /// <summary>
        /// A button of the stage's view, its counter at "0", as in the prefab.
        /// </summary>
        static GameObject Button032(Stage032 stage, GameObject button)
        {
            // The button is reparented to the view without keeping its world position, and the
            // yellow one is named.
            button.transform.SetParent(stage.m_view.transform, false);
            if (button == stage.YellowButton) button.name = "Yellow Button";
            // The counter text sits at the button's first child's first child.
            button.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "0";
            return button;
        }

        static GameObject[] Balloons094(Stage094 stage)
        {
            // All four balloon groups are named, but only red, yellow and orange are returned.
            stage.m_redBalloonGroup.name = "Red Balloon Group";
            stage.m_yellowBalloonGroup.name = "Yellow Balloon Group";
            stage.m_orangeBalloonGroup.name = "Orange Balloon Group";
            stage.m_blueBalloonGroup.name = "Blue Balloon Group";
            return new[] { stage.m_redBalloonGroup, stage.m_yellowBalloonGroup, stage.m_orangeBalloonGroup };
        }

        /// <summary>
        /// Eight matches to take away and four to keep, as the prefab's two lists.
        /// </summary>
        static void LayMatches(Stage085 stage)
        {
            // Both lists are replaced with fresh arrays of 8 and 4.
            stage.RightMatch = new Stage085Match[8];
            stage.WrongMatch = new Stage085Match[4];
            // Each match is found by name under the view ("Right Match 0" to "Right Match 7",
            // "Wrong Match 0" to "Wrong Match 3") and gets a new Stage085Match component.
            for (int i = 0; i < 8; i++) stage.RightMatch[i] = stage.m_view.transform.Find("Right Match " + i).gameObject.AddComponent<Stage085Match>();
            for (int i = 0; i < 4; i++) stage.WrongMatch[i] = stage.m_view.transform.Find("Wrong Match " + i).gameObject.AddComponent<Stage085Match>();
        }
    }
}
