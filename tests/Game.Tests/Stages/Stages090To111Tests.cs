/*
 * Plays puzzle stages through their public input handlers, each one started under a number from 90
 * to 111 with StagePlay.Start and, when solved, checked with StagePlay.AssertPassed. Wrong moves
 * are checked by the lives left and by where objects come back to. Input comes from
 * PointerEventData built by Harness and passed straight to handlers, or from Input.acceleration
 * and Input.touches while frames or seconds pass through Harness. Shape helpers edit the loaded
 * prefab, so tests call them before StagePlay.Start; the other helpers adjust the started stage.
 * The tests expect 4 lives after one wrong answer and 3 after two.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts its own stage and reads shared game state through GM, so the expected life
    /// counts hold only for a stage started fresh by StagePlay.Start.
    /// </summary>
    public class Stages090To111Tests
    {
        [Fact]
        public void Stage092TapsBothCountersToTen()
        {
            // Stage092 is started under number 90, so the pass is asserted for 90 and not for 92.
            Stage092 stage = StagePlay.Start<Stage092>(90);
            GameObject button02 = stage.m_counter02Group.transform.Find("Button").gameObject;
            // Each pass taps both counters once, giving ten taps on each for the pass.
            for (int i = 0; i < 10; i++)
            {
                // The first counter's handler gets a pointer with no target object; only the
                // second is told which button was hit.
                stage.OnButtonPointer01Down(Harness.Pointer(new Vector2(160, 568)));
                stage.OnButtonPointer02Down(Harness.Pointer(new Vector2(480, 568), button02));
            }
            StagePlay.AssertPassed(90);
        }

        [Fact]
        public void Stage040EntersThreeAndPressesOk()
        {
            Stage040 stage = StagePlay.Start<Stage040>(91);
            // The plus button needs a down and an up per press; three full presses set the value
            // to three before OK.
            for (int i = 0; i < 3; i++)
            {
                stage.OnPlusButtonDown();
                stage.OnPlusButtonUp();
            }
            stage.OnOKButtonDown();
            StagePlay.AssertPassed(91);
        }

        [Fact]
        public void Stage113DragsUmbrellaOntoIceThenTapsIt()
        {
            ShapeUmbrellaAndIce();
            Stage113 stage = StagePlay.Start<Stage113>(92);
            GameObject umbrella = stage.m_itemGroup.transform.Find("Umbrella 02 Image").gameObject;
            // (420, 718) is (320, 568) plus half of the ice's (200, 300) local offset, the same
            // halving PlaceSeaPictures applies to drag deltas, so the drop lands on the ice.
            PointerEventData onIce = Harness.Pointer(new Vector2(420, 718), umbrella);
            stage.OnDrag(onIce);
            // The drop comes before the tap, since the tap on the umbrella is read only once it
            // rests on the ice; the 1.5 s wait lets the result play out.
            stage.OnPointerUp(onIce);
            stage.OnPointerDown(onIce);
            Harness.RunSeconds(1.5f);
            StagePlay.AssertPassed(92);
        }

        [Fact]
        public void Stage113ReleasingOffTheIceSendsTheUmbrellaHome()
        {
            ShapeUmbrellaAndIce();
            Stage113 stage = StagePlay.Start<Stage113>(92);
            GameObject umbrella = stage.m_itemGroup.transform.Find("Umbrella 02 Image").gameObject;
            // (320, 568) is half of the ice's (200, 300) offset away from (420, 718) on both axes,
            // so this release misses the ice.
            PointerEventData offIce = Harness.Pointer(new Vector2(320, 568), umbrella);
            stage.OnDrag(offIce);
            stage.OnPointerUp(offIce);
            // (-300, -500) is the home written into the prefab by ShapeUmbrellaAndIce, and the
            // umbrella is expected back there at once, before any time passes.
            Assert.Equal(new Vector3(-300, -500), umbrella.transform.localPosition);
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage115DragsThinToastOntoThickThenTapsOne()
        {
            ShapeToasts();
            Stage115 stage = StagePlay.Start<Stage115>(93);
            GameObject handle = stage.m_toastThinGroup.transform.Find("Toast Thin Handle Image").gameObject;
            // 668 is 568 plus half of the thick toast's 200 local height, which puts the handle
            // over the thick toast.
            PointerEventData onThick = Harness.Pointer(new Vector2(320, 668), handle);
            stage.OnDrag(onThick);
            stage.OnPointerUp(onThick);
            // Option 01 is expected to be the right answer once the thin slice sits in the thick
            // toast.
            GameObject option01 = stage.transform.Find("Option 01 Group/Button").gameObject;
            stage.OnButtonPointerDown(Harness.Pointer(new Vector2(320, 300), option01));
            StagePlay.AssertPassed(93);
        }

        [Fact]
        public void Stage115ReleasingOffTheOtherToastSendsItHome()
        {
            ShapeToasts();
            Stage115 stage = StagePlay.Start<Stage115>(93);
            GameObject handle = stage.m_toastThinGroup.transform.Find("Toast Thin Handle Image").gameObject;
            // 868 is 300 px above centre, half of a 600 local offset, far from the thick toast at
            // 200.
            PointerEventData away = Harness.Pointer(new Vector2(320, 868), handle);
            stage.OnDrag(away);
            // An option tapped in the same frame: both wrong answers shake the stage panel to the
            // same end, and the second shake finds the first already done.
            System.IO.TextWriter console = System.Console.Out;
            // Console output is captured so the test can check that no exception text gets logged.
            var log = new System.IO.StringWriter();
            System.Console.SetOut(log);
            try
            {
                stage.OnPointerUp(away);
                GameObject option01 = stage.transform.Find("Option 01 Group/Button").gameObject;
                stage.OnButtonPointerDown(Harness.Pointer(new Vector2(320, 300), option01));
                // (0, -300) is the thin group's home from ShapeToasts, and the group must be back
                // there in the same frame as the release.
                Assert.Equal(new Vector3(0, -300), stage.m_toastThinGroup.transform.localPosition);
                Harness.RunSeconds(2f);
            }
            finally { System.Console.SetOut(console); }
            // Two wrong answers in one frame are expected to cost two lives.
            Assert.Equal(3, GM.GameMgr.Lives);
            Assert.DoesNotContain("Exception", log.ToString());
        }

        [Fact]
        public void Stage066HoldsDotAndPicksItsColour()
        {
            Stage066 stage = StagePlay.Start<Stage066>(94);
            stage.OnDotPointerDown(Harness.Pointer(new Vector2(320, 568), stage.m_dotImage.gameObject));
            Color dot = stage.m_dotImage.color;
            // The dot's colour picks the button: the first colour gives Button 01, the second
            // Button 02, and any other colour Button 03.
            string answer = dot == OGGameUtil.HexToColor("D63A3A") ? "01" : dot == OGGameUtil.HexToColor("83C037") ? "02" : "03";
            GameObject button = stage.m_buttonGroup.transform.Find("Button " + answer).gameObject;
            stage.OnButtonPointerDown(Harness.Pointer(new Vector2(320, 300), button));
            StagePlay.AssertPassed(94);
        }

        [Fact]
        public void Stage062PutsJellyFishAndJellyfishInTheSlots()
        {
            Stage062 stage = StagePlay.Start<Stage062>(95);
            NameSeaPictures(stage);
            // The right order puts jelly in the subtrahend slot, fish in the minuend slot and
            // jellyfish in the difference slot.
            PlaceSeaPictures(stage, stage.m_jellyImage, stage.m_fishImage, stage.m_jellyFishImage);
            StagePlay.AssertPassed(95);
        }

        [Fact]
        public void Stage062WrongSetSendsPicturesHome()
        {
            Stage062 stage = StagePlay.Start<Stage062>(95);
            NameSeaPictures(stage);
            // Jellyfish and jelly change places against the passing order, so the set is wrong.
            PlaceSeaPictures(stage, stage.m_jellyFishImage, stage.m_fishImage, stage.m_jellyImage);
            // Submit pressed while the wrong set is shown costs no second life.
            Harness.RunSeconds(0.2f);
            stage.OnSubmitPointerDown();
            Harness.RunSeconds(1f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // Both swapped pictures are expected back at their origin home once the wrong set has
            // been handled.
            Assert.Equal(Vector3.zero, stage.m_jellyFishImage.transform.localPosition);
            Assert.Equal(Vector3.zero, stage.m_jellyImage.transform.localPosition);
        }

        [Fact]
        public void Stage063SpreadsCurtainsWithTwoFingersAndWaitsForSun()
        {
            Stage063 stage = StagePlay.Start<Stage063>(96);
            // Opening the curtains alone does not pass the stage; the 15 s wait is for the sun.
            OpenCurtains(stage);
            Harness.RunSeconds(15f);
            StagePlay.AssertPassed(96);
        }

        [Fact]
        public void Stage063TappingAnItemClosesTheCurtainsAgain()
        {
            Stage063 stage = StagePlay.Start<Stage063>(96);
            OpenCurtains(stage);
            // Two frames pass after the curtains open so the stage has taken in the spread before
            // the item is tapped.
            Harness.RunFrames(2);
            stage.OnPointerDownItems(Harness.Pointer(new Vector2(320, 300), stage.RoseImage));
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // The tap is expected to turn the sun off and refill the first window to 1, which
            // closes the curtains.
            Assert.False(stage.isSunEnable);
            Assert.Equal(1f, stage.Window1Image.GetComponent<Image>().fillAmount);
        }

        [Fact]
        public void Stage054ShakesThreeTimesHoldingTheDrink()
        {
            Stage054 stage = StagePlay.Start<Stage054>(97);
            // Holding the block is what keeps the drink from spilling; the three shakes then
            // happen while it is held.
            stage.OnBlockPointerDown();
            for (int i = 0; i < 3; i++) Shake(0.1f);
            StagePlay.AssertPassed(97);
        }

        [Fact]
        public void Stage054ShakingWithoutHoldingSpillsTheDrink()
        {
            Stage054 stage = StagePlay.Start<Stage054>(97);
            Shake(0.1f);
            // The spill image is expected to show in the same frame as the shake, before any wait.
            Assert.True(stage.m_drinkSpillImage.gameObject.activeSelf);
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage064TurnsPhoneUpsideDownAndSubmits()
        {
            ShapeMatches();
            Stage064 stage = StagePlay.Start<Stage064>(98);
            // A positive y reading on the accelerometer is how this test turns the phone over.
            Input.acceleration = new Vector3(0, 0.9f, 0);
            Harness.RunFrames(2);
            stage.OnSubmitPointerDown(Harness.Pointer(new Vector2(320, 100)));
            // Input.acceleration is static, so it is set back to zero to keep it out of later
            // tests.
            Input.acceleration = Vector3.zero;
            StagePlay.AssertPassed(98);
        }

        [Fact]
        public void Stage064ReleasingAMatchPutsItBack()
        {
            ShapeMatches();
            Stage064 stage = StagePlay.Start<Stage064>(98);
            // Child 3 sits at x = -300 under the layout from ShapeMatches (-450 + 50 × 3).
            Transform match = stage.m_formulaGroup.transform.GetChild(3);
            Vector3 home = match.localPosition;
            PointerEventData drag = Harness.Drag(new Vector2(320, 568), new Vector2(50, 0), match.Find("Touch").gameObject);
            stage.OnMatchDrag(drag);
            Assert.NotEqual(home, match.localPosition);
            // Letting go is expected to put the match back at its home in the same call.
            stage.OnMatchPointerUp();
            Assert.Equal(home, match.localPosition);
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage103DropsEachCircleOnItsPanel()
        {
            Stage103 stage = StagePlay.Start<Stage103>(99);
            Stage103Circle[] circles = ShapeCirclesAndPanels(stage);
            // Circle 0 was named Red Panel and circle 1 Blue Panel, so each goes to the panel that
            // matches its name.
            DropCircle(stage, circles[0], "Red Panel");
            DropCircle(stage, circles[1], "Blue Panel");
            StagePlay.AssertPassed(99);
        }

        [Fact]
        public void Stage103WrongPanelsSendCirclesHome()
        {
            Stage103 stage = StagePlay.Start<Stage103>(99);
            Stage103Circle[] circles = ShapeCirclesAndPanels(stage);
            DropCircle(stage, circles[0], "Blue Panel");
            DropCircle(stage, circles[1], "Red Panel");
            Harness.RunSeconds(2.5f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // After a wrong drop the circle must lose its panel, return to its starting anchored
            // position and be a child of CircleImages again.
            Assert.Null(circles[0].PutPanel);
            Assert.Equal(circles[0].OriginAnchoredPosition, ((RectTransform)circles[0].transform).anchoredPosition);
            Assert.Same(stage.CircleImages.transform, circles[0].transform.parent);
        }

        [Fact]
        public void Stage107TypesTheAnswerAndPressesCapsule()
        {
            Stage107 stage = StagePlay.Start<Stage107>(100);
            // The typed text differs from the answer only in letter case, and the test still
            // expects a pass.
            stage.AnswerText.text = "Paris";
            stage.InputField.text = "PARIS";
            stage.OnPointerDownCapsuleBtnImage(Harness.Pointer(new Vector2(320, 200)));
            StagePlay.AssertPassed(100);
        }

        [Fact]
        public void Stage118RemovesSixMatchesAndSubmits()
        {
            Stage118 stage = StagePlay.Start<Stage118>(101);
            ShapeMatchGroup(stage);
            // These six match numbers, and no others, are the passing set.
            foreach (int n in new[] { 2, 3, 6, 8, 14, 17 }) RemoveMatch(stage, n);
            stage.OnPointerDownSubmitBtnImage(Harness.Pointer(new Vector2(320, 100), stage.transform.Find("Submit Button/Image").gameObject));
            StagePlay.AssertPassed(101);
        }

        [Fact]
        public void Stage118WrongSubmitPutsMatchesBack()
        {
            Stage118 stage = StagePlay.Start<Stage118>(101);
            ShapeMatchGroup(stage);
            // Taking away match 1 alone is wrong, and submitting is expected to bring it back
            // within a second.
            RemoveMatch(stage, 1);
            stage.OnPointerDownSubmitBtnImage(Harness.Pointer(new Vector2(320, 100), stage.transform.Find("Submit Button/Image").gameObject));
            Harness.RunSeconds(1f);
            Assert.True(stage.m_matchGroup.transform.Find("Match 1").gameObject.activeSelf);
            Assert.Equal(4, GM.GameMgr.Lives);

            // Match 12 in place of match 2 is wrong too.
            foreach (int n in new[] { 12, 3, 6, 8, 14, 17 }) RemoveMatch(stage, n);
            stage.OnPointerDownSubmitBtnImage(Harness.Pointer(new Vector2(320, 100), stage.transform.Find("Submit Button/Image").gameObject));
            Harness.RunSeconds(1f);
            Assert.Equal(3, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage132PutsRainBowTieAndRainbowInTheSquares()
        {
            ShapeItems132();
            Stage132 stage = StagePlay.Start<Stage132>(102);
            PlaceSquares(stage);
            // Rain first lands on square 3 and is moved on to square 1.
            DropItem(stage, "Rain Image", stage.m_square03);
            DropItem(stage, "Rain Image", stage.m_square01);
            DropItem(stage, "Bow Tie Image", stage.m_square02);
            DropItem(stage, "Rainbow Image", stage.m_square03);
            StagePlay.AssertPassed(102);
        }

        [Fact]
        public void Stage132WrongItemsGoHome()
        {
            ShapeItems132();
            Stage132 stage = StagePlay.Start<Stage132>(102);
            PlaceSquares(stage);
            DropItem(stage, "Sun Image", stage.m_square01);
            DropItem(stage, "Bow Tie Image", stage.m_square02);
            DropItem(stage, "Rainbow Image", stage.m_square03);
            Harness.RunSeconds(1.5f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // (300, -600) is the Sun's home from ShapeItems132: i = 3 gives -300 + 200 × 3.
            Assert.Equal(new Vector3(300, -600), stage.m_itemGroup.transform.Find("Sun Image").localPosition);
        }

        [Fact]
        public void Stage121ShakesToDoubleSixDragsADieAndPressesDone()
        {
            Stage121 stage = StagePlay.Start<Stage121>(103);
            // The 1.1 s after each shake lets the dice settle, and the test expects double six
            // after three shakes.
            for (int i = 0; i < 3; i++) Shake(1.1f);
            // The right die is dragged to (500, 800) before Done is pressed.
            stage.OnObjectDrag(Harness.Pointer(new Vector2(500, 800), stage.m_rightDiceImage.gameObject));
            stage.OnDoneButtonPointerDown();
            StagePlay.AssertPassed(103);
        }

        [Fact]
        public void Stage119CopiesTheDonutAndPastesItOnTheDottedLine()
        {
            Stage119 stage = StagePlay.Start<Stage119>(104);
            NameDonutStage(stage);
            // The 1.1 s hold in LongPress119 is what brings up the copy and paste options.
            LongPress119(stage, stage.m_donutLeftImage);
            stage.OnOptionsPointerDown(stage.m_copyButtonImage);
            // The short wait lets the copy finish before the next long press.
            Harness.RunSeconds(0.2f);
            LongPress119(stage, stage.m_rightDottedLineImage);
            stage.OnOptionsPointerDown(stage.m_pasteButtonImage);
            StagePlay.AssertPassed(104);
        }

        [Fact]
        public void Stage119DraggingTheDonutPutsItBack()
        {
            Stage119 stage = StagePlay.Start<Stage119>(104);
            NameDonutStage(stage);
            stage.OnPointerDown(stage.m_donutLeftImage);
            stage.OnObjectDrag(Harness.Pointer(new Vector2(500, 800), stage.m_donutLeftImage.gameObject));
            // The drag must move the donut, and letting go must put it back at zero and cost a
            // life.
            Assert.NotEqual(Vector3.zero, stage.m_donutLeftImage.transform.localPosition);
            stage.OnPointerUp(stage.m_donutLeftImage);
            Assert.Equal(Vector3.zero, stage.m_donutLeftImage.transform.localPosition);
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage123SwipesSixRoundsTheWayTheWordsSay()
        {
            Stage123 stage = StagePlay.Start<Stage123>(105);
            for (int round = 0; round < 6; round++)
            {
                Harness.RunSeconds(0.5f);
                // Which way to swipe is worked out anew each round from the question term and the
                // arrow colour.
                bool rightWord = stage.m_questionText.GetComponent<I2.Loc.Localize>().Term == "Stage123_QuestionText1";
                bool arrowRight = stage.m_arrowImage.color == OGGameUtil.HexToColor("4EC43D");
                // When the word and the arrow agree the swipe goes 200 px right, otherwise 200 px
                // left; for example, a first-term question with an arrow of another colour gives
                // -200.
                Swipe(rightWord == arrowRight ? 200f : -200f);
            }
            StagePlay.AssertPassed(105);
        }

        [Fact]
        public void Stage123WrongSwipeShowsRetry()
        {
            Stage123 stage = StagePlay.Start<Stage123>(105);
            Harness.RunSeconds(0.5f);
            // Swiping left without first checking the word and arrow is expected to be wrong.
            Swipe(-200f);
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // After a wrong swipe the retry button is expected at full size and the arrow shrunk
            // to zero.
            Assert.Equal(Vector3.one, stage.m_retryButton.transform.localScale);
            Assert.Equal(Vector3.zero, stage.m_arrowImage.transform.localScale);
        }

        [Fact]
        public void Stage127PinchesTheRecordSmall()
        {
            Stage127 stage = StagePlay.Start<Stage127>(106);
            Harness.RunSeconds(0.5f);
            // Both fingers move 70 px inward in one frame.
            Input.touches = new[]
            {
                new Touch { fingerId = 0, position = new Vector2(400, 700), deltaPosition = new Vector2(-70, -70), phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = new Vector2(240, 500), deltaPosition = new Vector2(70, 70), phase = TouchPhase.Moved }
            };
            Harness.RunFrames(1);
            // Clearing the touches keeps this pinch from reaching later tests that read the static
            // Input.
            Input.touches = null;
            StagePlay.AssertPassed(106);
        }

        [Fact]
        public void Stage126RollsDoubleSixCopiesAndPastesADieThenDone()
        {
            Stage126 stage = StagePlay.Start<Stage126>(107);
            // The six-point die sprite is renamed before the shakes.
            stage.m_dice6PointSprite.name = "121-Dice6Point";
            for (int i = 0; i < 3; i++) Shake(1.1f);
            GameObject leftDie = stage.m_leftDiceImage.transform.Find("Touch").gameObject;
            // A 1.1 s hold between down and up on the left die brings up the options.
            stage.OnShowOptionPointerDown(Harness.Pointer(new Vector2(200, 568), leftDie));
            Harness.RunSeconds(1.1f);
            stage.OnShowOptionPointerUp(Harness.Pointer(new Vector2(200, 568), leftDie));
            stage.OnOptionsPointerDown(stage.m_optionsGroup.transform.Find("Copy Button Image").GetComponent<Image>());
            Harness.RunSeconds(0.2f);
            // A long press on the touch panel opens the options again, this time used for Paste.
            stage.OnTouchPanelPointerDown(Harness.Pointer(new Vector2(320, 300)));
            Harness.RunSeconds(1.1f);
            stage.OnTouchPanelPointerUp();
            stage.OnOptionsPointerDown(stage.m_optionsGroup.transform.Find("Paste Button Image").GetComponent<Image>());
            Harness.RunSeconds(0.2f);
            stage.OnDoneButtonPointerDown();
            StagePlay.AssertPassed(107);
        }

        [Fact]
        public void Stage129SaltsLadlesAndEats()
        {
            Stage129 stage = StagePlay.Start<Stage129>(108);
            ShapeScoopAndPot(stage);
            // The 3.5 s wait comes before the salt can be used.
            Harness.RunSeconds(3.5f);
            stage.OnSaltPointerDown();
            Harness.RunSeconds(2f);
            // The drag ends at (178, 428), having started 142 px right of and 140 px above that
            // point.
            stage.OnDrag(Harness.Drag(new Vector2(178, 428), new Vector2(-142, -140), stage.m_scoopImage.gameObject));
            Harness.RunSeconds(2f);
            stage.OnEatPointerDown();
            StagePlay.AssertPassed(108);
        }

        [Fact]
        public void Stage129EatingWithoutLadlingStartsOver()
        {
            Stage129 stage = StagePlay.Start<Stage129>(108);
            Harness.RunSeconds(3.5f);
            stage.OnSaltPointerDown();
            Harness.RunSeconds(2f);
            stage.OnEatPointerDown();
            Harness.RunSeconds(4f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.False(stage.m_eatButton.gameObject.activeSelf);
            // Starting over is expected to hide the eat button and return the salt bottle to
            // (-307, 149).
            Assert.Equal(new Vector3(-307, 149f), stage.m_saltBottleImage.transform.localPosition);
        }

        [Fact]
        public void Stage130SwipesTheHeadAwayAndPunches()
        {
            Stage130 stage = StagePlay.Start<Stage130>(109);
            PointerEventData swipe = Harness.Pointer(new Vector2(320, 568));
            stage.OnTouchPanelPointerDown(swipe);
            // The same event object is moved 200 px right between down and drag, so the stage sees
            // one swipe.
            swipe.position = new Vector2(520, 568);
            stage.OnTouchPanelDrag(swipe);
            stage.OnTouchPanelPointerUp(swipe);
            // 0.4 s passes after the swipe so the punch lands once the head has moved away.
            Harness.RunSeconds(0.4f);
            stage.OnRightPunchButtonPointerDown();
            StagePlay.AssertPassed(109);
        }

        [Fact]
        public void Stage130PunchWhileWatchedIsDodged()
        {
            Stage130 stage = StagePlay.Start<Stage130>(109);
            stage.OnRightPunchButtonPointerDown();
            // The dodged punch is expected to lock the button at once and unlock it within 3 s.
            Assert.False(stage.m_rightPunchButton.interactable);
            Harness.RunSeconds(3f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.True(stage.m_rightPunchButton.interactable);
        }

        [Fact]
        public void Stage120TapsRedThenBlueBall()
        {
            Stage120 stage = StagePlay.Start<Stage120>(110);
            stage.OnRedBallPointerDown();
            // The 1.5 s gap between the two balls is part of the passing sequence.
            Harness.RunSeconds(1.5f);
            stage.OnBlueBallPointerDown();
            StagePlay.AssertPassed(110);
        }

        [Fact]
        public void Stage131PutsTheAnswerOrangesInTheAnswerSlotsAndTheGameEnds()
        {
            ShapeOranges();
            Stage131 stage = StagePlay.Start<Stage131>(111);
            PlaceOrangePanels(stage);
            DropOrange(stage, "Ans Orange 01", stage.m_answer01Panel);
            DropOrange(stage, "Ans Orange 02", stage.m_answer02Panel);
            DropOrange(stage, "Ans Orange 03", stage.m_answer03Panel);
            // OnSummitBtnClick is the submit handler for this stage.
            stage.OnSummitBtnClick();
            // 12 s is long enough for the solved stage to hand off; the test then expects stage
            // 111 solved, 112 as the current stage and HomeScene on top.
            Harness.RunSeconds(12f);
            Assert.True(GM.StageData.Get(111).isSolved);
            Assert.Equal(112, GM.GameMgr.CurStageNum);
            Assert.IsType<HomeScene>(Harness.TopScene);
        }

        [Fact]
        public void Stage131WrongSubmitSendsOrangesHome()
        {
            ShapeOranges();
            Stage131 stage = StagePlay.Start<Stage131>(111);
            PlaceOrangePanels(stage);
            DropOrange(stage, "Orange 01", stage.m_answer01Panel);
            stage.OnSummitBtnClick();
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
            // (-300, -700) is Orange 01's home from ShapeOranges with i = 0.
            Assert.Equal(new Vector3(-300, -700), stage.m_orangeGroup.transform.Find("Orange 01").localPosition);
        }

        private static void Shake(float settleSeconds)
        {
            // One frame of -3 on the y axis is the shake; it is set back to zero at once, so each
            // call is a single jolt.
            Input.acceleration = new Vector3(0, -3f, 0);
            Harness.RunFrames(1);
            Input.acceleration = Vector3.zero;
            // The wait after each jolt varies by stage, from 0.1 s to 1.1 s.
            Harness.RunSeconds(settleSeconds);
        }

        private static void ShapeUmbrellaAndIce()
        {
            // The prefab itself is edited, so the stage that StagePlay.Start brings up is expected
            // to carry these positions.
            Stage113 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage113").GetComponent<Stage113>();
            // The ice sits at local (200, 300) and the umbrella's home at (-300, -500).
            prefab.m_iceImage.transform.localPosition = new Vector3(200, 300);
            Transform umbrella = prefab.m_itemGroup.transform.Find("Umbrella 02 Image");
            umbrella.GetComponent<Image>();
            umbrella.localPosition = new Vector3(-300, -500);
        }

        // The thin toast's handle (child 1) drags the group; its slice (child 0) moves into the
        // thick toast, whose children each hold one Image.
        private static void ShapeToasts()
        {
            Stage115 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage115").GetComponent<Stage115>();
            // Both groups get fixed names, and the thick group sits 500 units above the thin one.
            prefab.m_toastThickGroup.name = "Toast Thick Group";
            prefab.m_toastThinGroup.name = "Toast Thin Group";
            prefab.m_toastThickGroup.transform.localPosition = new Vector3(0, 200);
            prefab.m_toastThinGroup.transform.localPosition = new Vector3(0, -300);
            prefab.m_toastThickGroup.transform.Find("Toast Thick Image").GetComponent<Image>();
            prefab.m_toastThinGroup.transform.Find("Toast Thin Slice Image").GetComponent<Image>();
            prefab.m_toastThinGroup.transform.Find("Toast Thin Handle Image").GetComponent<Image>();
        }

        private static void NameSeaPictures(Stage062 stage)
        {
            // Only the started stage is changed here, so this runs after StagePlay.Start.
            stage.m_jellyImage.name = "Jelly Image";
            stage.m_fishImage.name = "Fish Image";
            stage.m_jellyFishImage.name = "Jellyfish Image";
            // The zones sit 400 apart on one row, which makes the drag deltas (-200, -150), (0,
            // -150) and (200, -150).
            stage.m_subtrahendZonePanel.localPosition = new Vector3(-400, -300);
            stage.m_minuendZonePanel.localPosition = new Vector3(0, -300);
            stage.m_diffrenceZonePanel.localPosition = new Vector3(400, -300);
        }

        // Each picture is dragged from its home (the origin) onto one slot, in slot order.
        private static void PlaceSeaPictures(Stage062 stage, params Image[] pictures)
        {
            RectTransform[] zones = { stage.m_subtrahendZonePanel, stage.m_minuendZonePanel, stage.m_diffrenceZonePanel };
            // Each picture is matched to the zone with the same index, so the order of arguments
            // is the order of slots.
            for (int i = 0; i < 3; i++)
            {
                PointerEventData drag = Harness.Drag(Harness.ScreenPoint(zones[i]), (Vector2)zones[i].localPosition / 2f, pictures[i].transform.Find("Touch").gameObject);
                stage.OnDrag(drag);
                stage.OnPointerUp(drag);
                // 0.2 s between drops lets each drop be handled before the next.
                Harness.RunSeconds(0.2f);
            }
        }

        private static void OpenCurtains(Stage063 stage)
        {
            PointerEventData left = Harness.Pointer(new Vector2(200, 568));
            PointerEventData right = Harness.Pointer(new Vector2(440, 568));
            // Both fingers touch down before either one moves.
            stage.OnPointerDownTouchPanel(left);
            stage.OnPointerDownTouchPanel(right);
            // Both events move outward, but only the right one is passed to the drag handler.
            left.position = new Vector2(70, 568);
            right.position = new Vector2(570, 568);
            stage.OnDragTouchPanel(right);
        }

        private static void ShapeMatches()
        {
            Stage064 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage064").GetComponent<Stage064>();
            // The formula group's 19 children are spaced 50 apart, from x = -450 to x = 450.
            for (int i = 0; i < 19; i++)
            {
                Transform match = prefab.m_formulaGroup.transform.GetChild(i);
                match.GetComponent<Image>();
                match.localPosition = new Vector3(-450 + 50 * i, 0);
            }
        }

        private static Stage103Circle[] ShapeCirclesAndPanels(Stage103 stage)
        {
            string[] names = { "Red Panel", "Blue Panel" };
            var circles = new Stage103Circle[2];
            for (int i = 0; i < 2; i++)
            {
                // Index 0 is Red Panel at (-200, 400) with Circle 0 below it at (-200, -400);
                // index 1 is Blue Panel at (200, 400) with Circle 1 below it at (200, -400).
                Transform panel = stage.CircleImageGroup.transform.Find(names[i]);
                panel.gameObject.AddComponent<Stage103Panel>();
                ((RectTransform)panel).sizeDelta = new Vector2(200, 200);
                panel.localPosition = new Vector3(-200 + 400 * i, 400);
                Transform circle = stage.CircleImages.transform.Find("Circle " + i);
                circle.localPosition = new Vector3(-200 + 400 * i, -400);
                circles[i] = circle.gameObject.AddComponent<Stage103Circle>();
                // Naming a circle after its panel marks which panel counts as the right one for
                // it.
                circles[i].CircleName = names[i];
                circles[i].PutPanel = null;
            }
            // The stage is handed the new circles, and one frame passes before any drop.
            stage.Circles = circles;
            Harness.RunFrames(1);
            return circles;
        }

        private static void DropCircle(Stage103 stage, Stage103Circle circle, string panelName)
        {
            // Down, drag and up share one event placed on the panel's screen point, so the circle
            // is let go right there.
            PointerEventData drag = Harness.Pointer(Harness.ScreenPoint(stage.CircleImageGroup.transform.Find(panelName)), circle.gameObject);
            stage.OnPointerDownCircleImage(drag);
            stage.OnDragCircleImage(drag);
            stage.OnPointerUpCircleImage(drag);
            Harness.RunSeconds(0.1f);
        }

        private static void ShapeMatchGroup(Stage118 stage)
        {
            // The match group is expected to hold children Match 1 to Match 17.
            for (int n = 1; n <= 17; n++) stage.m_matchGroup.transform.Find("Match " + n).GetComponent<Image>();
        }

        private static void RemoveMatch(Stage118 stage, int n)
        {
            // A match is removed by pressing the Button under it.
            GameObject button = stage.m_matchGroup.transform.Find("Match " + n + "/Button").gameObject;
            stage.OnPointerDownMatchGroup(Harness.Pointer(new Vector2(320, 568), button));
        }

        private static void ShapeItems132()
        {
            Stage132 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage132").GetComponent<Stage132>();
            string[] names = { "Rain Image", "Bow Tie Image", "Rainbow Image", "Sun Image" };
            // The items sit 200 apart on the row y = -600: Rain at -300, Bow Tie at -100, Rainbow
            // at 100 and Sun at 300.
            for (int i = 0; i < names.Length; i++)
            {
                prefab.m_itemGroup.transform.Find(names[i]).localPosition = new Vector3(-300 + 200 * i, -600);
            }
        }

        private static void PlaceSquares(Stage132 stage)
        {
            Image[] squares = { stage.m_square01, stage.m_square02, stage.m_square03 };
            for (int i = 0; i < 3; i++)
            {
                ((RectTransform)squares[i].transform).sizeDelta = new Vector2(250, 250);
                // The three 250-wide squares sit 300 apart on the row y = 300.
                squares[i].transform.localPosition = new Vector3(-300 + 300 * i, 300);
            }
        }

        private static void DropItem(Stage132 stage, string itemName, Image square)
        {
            Transform item = stage.m_itemGroup.transform.Find(itemName);
            Vector2 to = Harness.ScreenPoint(square.transform);
            // The delta is the destination minus the item's current screen point, so the same
            // helper also moves an item that is already on a square.
            PointerEventData drag = Harness.Drag(to, to - Harness.ScreenPoint(item), item.Find("Touch").gameObject);
            stage.OnDrag(drag);
            stage.OnPointerUp(drag);
            // 0.3 s lets each drop be handled before the next.
            Harness.RunSeconds(0.3f);
        }

        private static void NameDonutStage(Stage119 stage)
        {
            stage.m_donutLeftImage.name = "Donut Left Image";
            stage.m_donutRightImage.name = "Donut Right Image";
            stage.m_leftDottedLineImage.name = "Left Dotted Line Image";
            stage.m_rightDottedLineImage.name = "Right Dotted Line Image";
            stage.m_copyButtonImage.name = "Copy Button Image";
            stage.m_pasteButtonImage.name = "Paste Button Image";
        }

        private static void LongPress119(Stage119 stage, Image image)
        {
            // Down, a 1.1 s hold, then up is the long press the options wait for.
            stage.OnPointerDown(image);
            Harness.RunSeconds(1.1f);
            stage.OnPointerUp(image);
        }

        private static void Swipe(float dx)
        {
            // Began and Ended come in separate frames, with only x changing by dx between them.
            Input.touches = new[] { new Touch { position = new Vector2(320, 568), phase = TouchPhase.Began } };
            Harness.RunFrames(1);
            Input.touches = new[] { new Touch { position = new Vector2(320 + dx, 568), phase = TouchPhase.Ended } };
            Harness.RunFrames(1);
            // The touches are cleared so later tests see no touch.
            Input.touches = null;
        }

        private static void ShapeScoopAndPot(Stage129 stage)
        {
            // The pot moves to (76, -118), and both position markers get a 100 × 100 size.
            stage.m_potImage.transform.localPosition = new Vector3(76, -118);
            ((RectTransform)stage.m_scoopImage.transform.Find("Scoop Position Image")).sizeDelta = new Vector2(100, 100);
            ((RectTransform)stage.m_potImage.transform.Find("Pot Position Image")).sizeDelta = new Vector2(100, 100);
        }

        private static void ShapeOranges()
        {
            Stage131 prefab = Resources.Load<GameObject>("Prefabs/Stages/Stage131").GetComponent<Stage131>();
            string[] names = { "Orange 01", "Orange 02", "Orange 03", "Ans Orange 01", "Ans Orange 02", "Ans Orange 03" };
            // Six oranges sit 120 apart on y = -700, from -300 for Orange 01 to 300 for Ans Orange
            // 03.
            for (int i = 0; i < names.Length; i++)
            {
                prefab.m_orangeGroup.transform.Find(names[i]).localPosition = new Vector3(-300 + 120 * i, -700);
            }
        }

        private static void PlaceOrangePanels(Stage131 stage)
        {
            RectTransform[] panels = { stage.m_dot01Panel, stage.m_dot02Panel, stage.m_dot03Panel, stage.m_answer01Panel, stage.m_answer02Panel, stage.m_answer03Panel };
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].sizeDelta = new Vector2(150, 150);
                panels[i].localPosition = new Vector3(-400 + 160 * i, 200);
            }
        }

        private static void DropOrange(Stage131 stage, string orangeName, RectTransform panel)
        {
            GameObject orange = stage.m_orangeGroup.transform.Find(orangeName).gameObject;
            Vector2 to = Harness.ScreenPoint(panel);
            // As in DropItem, the delta runs from the orange's current screen point to the panel's
            // centre.
            PointerEventData drag = Harness.Drag(to, to - Harness.ScreenPoint(orange.transform), orange);
            stage.OnOrangeDrag(drag);
            stage.OnOrangePointerUp(drag);
            Harness.RunSeconds(0.3f);
        }
    }
}
