/*
 * Drives one stage component at a time by calling its pointer, drag, tilt and touch handlers
 * directly, then checks the result. Passing paths start the stage with StagePlay.Start and finish
 * with StagePlay.AssertPassed using the same number. Wrong-move paths check for four lives, reset
 * UI or no game over instead. Before any input, tests often resize or move the stage's
 * RectTransforms so a synthetic pointer lands inside them. Input.acceleration and Input.touches
 * are set directly, with Harness running frames or seconds so the stage can read them. The helpers
 * at the end build named tap targets, number keys and a two-finger spread.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Stages030To049Tests
    {
        [Fact]
        public void Stage046TypesNineONine()
        {
            // The number given to Start is the one checked by AssertPassed, and it is not the
            // number in the class name: Stage046 runs in slot 30.
            Stage046 stage = StagePlay.Start<Stage046>(30);
            Widen(stage.InputText);
            // Each key is a fresh object named "Key 9", "Key 0" and so on, carrying a
            // Stage046Number with that digit, pressed in the order 9, 0, 9.
            foreach (int digit in new[] { 9, 0, 9 }) stage.OnPointerDownKeyboardImage(Key046(digit));
            // The enter key is a bare object that has only the name "Enter Panel" and no number
            // component.
            stage.OnPointerDownKeyboardImage(Tap("Enter Panel"));
            StagePlay.AssertPassed(30);
        }

        [Fact]
        public void Stage046WrongNumberClearsTheInput()
        {
            Stage046 stage = StagePlay.Start<Stage046>(30);
            Widen(stage.InputText);
            // A single 5 followed by enter is the wrong entry.
            stage.OnPointerDownKeyboardImage(Key046(5));
            stage.OnPointerDownKeyboardImage(Tap("Enter Panel"));
            // One mistake is expected to leave four lives.
            Assert.Equal(4, GM.GameMgr.Lives);
            // The input is checked only after 1.2 seconds of play, so the clearing it expects
            // happens after a delay, not on the enter press itself.
            Harness.RunSeconds(1.2f);
            Assert.Equal("", stage.InputText.GetComponent<Text>().text);
        }

        [Fact]
        public void Stage006FillsTheCircle()
        {
            Stage006 stage = StagePlay.Start<Stage006>(31);
            // No input is simulated; the pass animation is called directly.
            stage.StartPassStageAnimation();
            StagePlay.AssertPassed(31);
        }

        [Fact]
        public void Stage035PressesTheAnswer()
        {
            Stage035 stage = StagePlay.Start<Stage035>(32);
            stage.AnswerRight();
            StagePlay.AssertPassed(32);
        }

        [Fact]
        public void Stage018DragsTheWordIntoTheSentence()
        {
            Stage018 stage = StagePlay.Start<Stage018>(33);
            GameObject word = stage.m_questionText2;
            // Placing the 200 by 100 pass panel at (0, 400) gives ScreenPoint a known target for
            // the drop.
            stage.PassPanel.sizeDelta = new Vector2(200, 100);
            stage.PassPanel.anchoredPosition = new Vector2(0, 400);
            Vector2 slot = Harness.ScreenPoint(stage.PassPanel);
            stage.OnPointerDownWord(Harness.Pointer(Harness.ScreenPoint(word.transform), word));
            // The drag delta is the whole move from the word's start point to the slot, sent as
            // one drag event.
            stage.OnDragWord(Harness.Drag(slot, slot - Harness.ScreenPoint(word.transform), word));
            stage.OnEndDragWord(Harness.Pointer(slot, word));
            StagePlay.AssertPassed(33);
        }

        [Fact]
        public void Stage018WordDroppedElsewhereGoesBack()
        {
            Stage018 stage = StagePlay.Start<Stage018>(33);
            GameObject word = stage.m_questionText2;
            // The start position is recorded before any input, so the later assert can check the
            // snap-back.
            Vector2 start = word.GetComponent<RectTransform>().anchoredPosition;
            stage.PassPanel.sizeDelta = new Vector2(200, 100);
            stage.OnPointerDownWord(Harness.Pointer(new Vector2(320, 300), word));
            // The word is moved 600 pixels up to (320, 900), which this test treats as outside the
            // pass panel because only the panel's size, not its position, is set here.
            stage.OnDragWord(Harness.Drag(new Vector2(320, 900), new Vector2(0, 600), word));
            stage.OnEndDragWord(Harness.Pointer(new Vector2(320, 900), word));
            // The word is back where it started as soon as the drag ends, before any frames run.
            Assert.Equal(start, word.GetComponent<RectTransform>().anchoredPosition);
            // Two seconds of play after the bad drop still must not end the stage.
            Harness.RunSeconds(2f);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage051TurnsThePhoneFaceDownAndBack()
        {
            Stage051 stage = StagePlay.Start<Stage051>(34);
            // A positive z, as for a phone lying screen down, is held for two frames so the stage
            // sees it before z turns negative.
            Input.acceleration = new Vector3(0, 0, 0.9f);
            Harness.RunFrames(2);
            Input.acceleration = new Vector3(0, 0, -0.9f);
            StagePlay.AssertPassed(34);
        }

        [Fact]
        public void Stage053SpreadsTheDollOpenAndPicksTwo()
        {
            Stage053 stage = StagePlay.Start<Stage053>(35);
            // The fingers spread for 60 frames, then 1.5 seconds pass before the answer is picked.
            Spread(20);
            Harness.RunSeconds(1.5f);
            // The button is a new object whose only link to the stage is its name, "Button 2".
            stage.CheckIsAnswerRight(NamedButton("Button 2"));
            StagePlay.AssertPassed(35);
        }

        [Fact]
        public void Stage053TwoBeforeTheDollOpensIsWrong()
        {
            Stage053 stage = StagePlay.Start<Stage053>(35);
            // Picking the same button before any spread counts as a mistake but does not end the
            // game.
            stage.CheckIsAnswerRight(NamedButton("Button 2"));
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage090TypesZero()
        {
            Stage090 stage = StagePlay.Start<Stage090>(36);
            Widen(stage.InputText);
            // This stage's keys use the Stage025Number component, so Key025 is used, not Key046.
            stage.OnPointerDownKeyboardImage(Key025(0));
            stage.OnPointerDownKeyboardImage(Tap("Enter Panel"));
            StagePlay.AssertPassed(36);
        }

        [Fact]
        public void Stage090WrongNumberLocksTheKeysThenClears()
        {
            Stage090 stage = StagePlay.Start<Stage090>(36);
            Widen(stage.InputText);
            Text input = stage.InputText.GetComponent<Text>();
            stage.OnPointerDownKeyboardImage(Key025(1));
            stage.OnPointerDownKeyboardImage(Tap("Enter Panel"));
            // Once the wrong number has been entered, another key press is ignored, so the text
            // stays "1".
            stage.OnPointerDownKeyboardImage(Key025(0));
            Assert.Equal("1", input.text);
            Assert.Equal(4, GM.GameMgr.Lives);
            // After 1.2 seconds the input has been cleared.
            Harness.RunSeconds(1.2f);
            Assert.Equal("", input.text);
        }

        [Fact]
        public void Stage089CountsDownThirteenPresses()
        {
            Stage089 stage = StagePlay.Start<Stage089>(37);
            // Thirteen presses count down to a pass; the pointer carries no target object.
            for (int i = 0; i < 13; i++) stage.OnClickUpButton(Harness.Pointer(new Vector2(320, 300)));
            StagePlay.AssertPassed(37);
        }

        [Fact]
        public void Stage089FourteenthPressStartsOver()
        {
            Stage089 stage = StagePlay.Start<Stage089>(37);
            // A fourteenth press goes one past the count and is a mistake.
            for (int i = 0; i < 14; i++) stage.OnClickUpButton(Harness.Pointer(new Vector2(320, 300)));
            Assert.Equal(4, GM.GameMgr.Lives);
            Harness.RunSeconds(1f);
            // After one second the counter shows 13 again, ready to start over.
            Assert.Equal("13", stage.m_counterNumberText.text);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage024PressesTheAnswerButton()
        {
            Stage024 stage = StagePlay.Start<Stage024>(38);
            // The answer button's handler is called directly.
            stage.PassGameButtonChange();
            StagePlay.AssertPassed(38);
        }

        [Fact]
        public void Stage011HoldsBothOranges()
        {
            Stage011 stage = StagePlay.Start<Stage011>(39);
            stage.OnPointerDownOrange1Image(Harness.Pointer(new Vector2(200, 500), stage.Orange1Image));
            // Both oranges get pointer-down with no pointer-up in between, so both count as held
            // at once.
            stage.OnPointerDownOrange2Image(Harness.Pointer(new Vector2(440, 500), stage.Orange2Image));
            StagePlay.AssertPassed(39);
        }

        [Fact]
        public void Stage023TiltsTheSwitchInAndTurnsItOff()
        {
            Stage023 stage = StagePlay.Start<Stage023>(40);
            // An x reading of -0.4 held for one second is expected to slide the switch group past
            // x = -500 before it can be tapped.
            Input.acceleration = new Vector3(-0.4f, 0, 0);
            Harness.RunSeconds(1f);
            Assert.True(stage.SwitchGroup.GetComponent<RectTransform>().anchoredPosition.x < -500);
            stage.OnPointerDownSwitchOffImage(Harness.Pointer(new Vector2(320, 568)));
            StagePlay.AssertPassed(40);
        }

        [Fact]
        public void Stage059TurnsThePhoneFaceDown()
        {
            StagePlay.Start<Stage059>(41);
            // No frames run before AssertPassed; the face-down reading is the only input.
            Input.acceleration = new Vector3(0, 0, 0.9f);
            StagePlay.AssertPassed(41);
        }

        [Fact]
        public void Stage068OpensRingBoxB()
        {
            Stage068 stage = StagePlay.Start<Stage068>(42);
            // Opening box B is the right answer.
            stage.OnPointerDownOptionGroupB(Harness.Pointer(new Vector2(320, 568)));
            StagePlay.AssertPassed(42);
        }

        [Fact]
        public void Stage068WrongBoxOpensForTwoSeconds()
        {
            Stage068 stage = StagePlay.Start<Stage068>(42);
            // Opening box A is a mistake: it costs a life and shows the open image.
            stage.OnPointerDownOptionGroupA(Harness.Pointer(new Vector2(120, 568)));
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.True(stage.ARingboxOpenImage.activeSelf);
            Harness.RunSeconds(2.2f);
            // After 2.2 seconds the wrong box has closed again.
            Assert.False(stage.ARingboxOpenImage.activeSelf);
        }

        [Fact]
        public void Stage069TiltsUpAndPressesRed()
        {
            Stage069 stage = StagePlay.Start<Stage069>(43);
            // A y reading of 0.6 is held for two frames, so the tilt is seen before red is
            // pressed.
            Input.acceleration = new Vector3(0, 0.6f, 0);
            Harness.RunFrames(2);
            stage.OnPointerDown(Tap("Red Panel"));
            StagePlay.AssertPassed(43);
        }

        [Fact]
        public void Stage069RedBeforeTiltingIsWrong()
        {
            Stage069 stage = StagePlay.Start<Stage069>(43);
            // Pressing red with no tilt is a mistake but does not end the game.
            stage.OnPointerDown(Tap("Red Panel"));
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage026DragsTheWindowAndReleasesOnClose()
        {
            Stage026 stage = StagePlay.Start<Stage026>(44);
            GameObject window = stage.m_windowImage.gameObject;
            // The window is dragged 100 pixels right, the drag ends, and only then is the close
            // panel released.
            stage.OnDragWindow(Harness.Drag(new Vector2(420, 568), new Vector2(100, 0), window));
            stage.OnDragEndWindow(Harness.Pointer(new Vector2(420, 568), window));
            stage.OnTouchClosePanelPointerUp();
            StagePlay.AssertPassed(44);
        }

        [Fact]
        public void Stage034DragsTheWordIntoTheFrameAndZooms()
        {
            Stage034 stage = StagePlay.Start<Stage034>(45);
            stage.m_cameraFramePanel.sizeDelta = new Vector2(400, 300);
            stage.m_cameraFramePanel.localPosition = new Vector3(0, 200);
            // The magnifying glass is found by its child name under the stage.
            GameObject glass = stage.transform.Find("Magnifying Glass").gameObject;
            // A plain pointer, not a Drag, is passed at the camera frame's screen point. The
            // 20-pixel spread that follows is the zoom.
            stage.OnDragWord(Harness.Pointer(Harness.ScreenPoint(stage.m_cameraFramePanel), glass));
            Spread(20);
            StagePlay.AssertPassed(45);
        }

        [Fact]
        public void Stage003DragsTheWordIntoTheFridge()
        {
            Stage003 stage = StagePlay.Start<Stage003>(46);
            RectTransform fridge = stage.m_fridgeImage.GetComponent<RectTransform>();
            // The fridge is given a 300 by 500 rect at (200, -300), so its screen point can be
            // computed.
            fridge.sizeDelta = new Vector2(300, 500);
            fridge.anchoredPosition = new Vector2(200, -300);
            Vector2 target = Harness.ScreenPoint(stage.m_fridgeImage.transform);
            // The drop lands on the fridge; its delta is measured from (320, 800).
            stage.OnDropElephantWord(Harness.Drag(target, target - new Vector2(320, 800), stage.m_ElephantWordENText));
            StagePlay.AssertPassed(46);
        }

        [Fact]
        public void Stage003InChineseShowsTheChineseWords()
        {
            // The save is edited before boot: the highest stage is 46 and the I2 Localization
            // language is Chinese (Traditional).
            Harness.BootOnSave(db =>
            {
                db.highestStageNum = 46;
                I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Traditional)";
            });
            // Entering from the home screen, not StagePlay.Start, puts Stage003 in CurStage, which
            // the next line asserts.
            Harness.PlayFromHome();
            Stage003 stage = Assert.IsType<Stage003>(Harness.Scene<StageScene>().CurStage);
            // Under that language the Chinese group is shown and the English group is hidden.
            Assert.True(stage.ZHGroup.activeSelf);
            Assert.False(stage.ENGroup.activeSelf);
        }

        [Fact]
        public void Stage003ReleasingTheElephantSnapsItBackAndIsWrong()
        {
            Stage003 stage = StagePlay.Start<Stage003>(46);
            RectTransform elephant = stage.m_elephantImage.GetComponent<RectTransform>();
            Vector2 start = elephant.anchoredPosition;
            // The elephant is renamed "Elephant Image" so the name the handlers see matches.
            stage.m_elephantImage.name = "Elephant Image";
            stage.OnObjectDrag(Harness.Drag(new Vector2(400, 500), new Vector2(80, 0), stage.m_elephantImage));
            stage.OnObjectPointerUp(Harness.Pointer(new Vector2(400, 500), stage.m_elephantImage));
            // Releasing the elephant after an 80-pixel drag puts it back at its start and costs a
            // life.
            Assert.Equal(start, elephant.anchoredPosition);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage012SpreadsTwoFingersOnTheCurtains()
        {
            Stage012 stage = StagePlay.Start<Stage012>(47);
            // The touch panel is renamed "Touch Panel" before any pointer targets it.
            stage.TouchPanel.name = "Touch Panel";
            PointerEventData left = Harness.Pointer(new Vector2(300, 568), stage.TouchPanel);
            PointerEventData right = Harness.Pointer(new Vector2(340, 568), stage.TouchPanel);
            stage.OnPointerDown(left);
            stage.OnPointerDown(right);
            // The two fingers start 40 pixels apart and end 320 apart. Only the right finger gets
            // an OnDrag call; the left finger's new position is set on the same object that was
            // passed to OnPointerDown.
            left.position = new Vector2(160, 568);
            right.position = new Vector2(480, 568);
            stage.OnDrag(right);
            StagePlay.AssertPassed(47);
        }

        [Fact]
        public void Stage012LiftingAFingerClosesTheCurtains()
        {
            Stage012 stage = StagePlay.Start<Stage012>(47);
            stage.TouchPanel.name = "Touch Panel";
            PointerEventData left = Harness.Pointer(new Vector2(300, 568), stage.TouchPanel);
            PointerEventData right = Harness.Pointer(new Vector2(340, 568), stage.TouchPanel);
            stage.OnPointerDown(left);
            stage.OnPointerDown(right);
            // Here the fingers end 200 pixels apart, a partial spread that leaves the window fill
            // below 1.
            left.position = new Vector2(220, 568);
            right.position = new Vector2(420, 568);
            stage.OnDrag(right);
            Image window = stage.Window1Image.GetComponent<Image>();
            Assert.True(window.fillAmount < 1f);
            // Lifting one finger sets the fill back to exactly 1.
            stage.OnPointerUp(left);
            Assert.Equal(1f, window.fillAmount);
            right.position = new Vector2(600, 568);
            // Dragging the remaining finger alone to x = 600, then waiting three seconds, must not
            // pass.
            stage.OnDrag(right);
            Harness.RunSeconds(3f);
            Assert.False(stage.IsGameOver);
        }

        [Fact]
        public void Stage050ShowsTheExplanation()
        {
            Stage050 stage = StagePlay.Start<Stage050>(48);
            // The explanation is shown by a direct call, with no input.
            stage.ShowExplain();
            StagePlay.AssertPassed(48);
        }

        [Fact]
        public void Stage080PressesTheAnswer()
        {
            Stage080 stage = StagePlay.Start<Stage080>(49);
            stage.AnswerRight();
            StagePlay.AssertPassed(49);
        }

        /// <summary>
        /// The input text's rect is set to 400 by 100 before any key is typed into it.
        /// </summary>
        private static void Widen(GameObject inputText)
        {
            inputText.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
        }

        /// <summary>
        /// The tap is at (320, 200) on a new, empty object, so its name is all the stage can tell
        /// it by.
        /// </summary>
        private static PointerEventData Tap(string keyName)
        {
            return Harness.Pointer(new Vector2(320, 200), new GameObject(keyName));
        }

        private static PointerEventData Key046(int number)
        {
            PointerEventData data = Tap("Key " + number);
            // The digit goes on a Stage046Number attached to the tap's pointerEnter object, which
            // is the new named key.
            data.pointerEnter.AddComponent<Stage046Number>().Number = number;
            return data;
        }

        private static PointerEventData Key025(int number)
        {
            PointerEventData data = Tap("Key " + number);
            // Same as Key046, but with a Stage025Number component.
            data.pointerEnter.AddComponent<Stage025Number>().Number = number;
            return data;
        }

        private static Button NamedButton(string name)
        {
            // A fresh Button whose name is the only thing tying it to the stage.
            return new GameObject(name).AddComponent<Button>();
        }

        /// <summary>
        /// Two fingers moving apart vertically, each by `step` pixels a frame, for a second, then lifted.
        /// </summary>
        private static void Spread(float step)
        {
            // At frame i finger 0 is at y = 600 + i·step and finger 1 at 500 − i·step. With step
            // 20 the gap grows from 140 at frame 1 to 2500 at frame 60.
            for (int i = 1; i <= 60; i++)
            {
                Input.touches = new[]
                {
                    new Touch { fingerId = 0, position = new Vector2(320, 600 + i * step), deltaPosition = new Vector2(0, step), phase = TouchPhase.Moved },
                    new Touch { fingerId = 1, position = new Vector2(320, 500 - i * step), deltaPosition = new Vector2(0, -step), phase = TouchPhase.Moved }
                };
                Harness.RunFrames(1);
            }
            // Clearing the touches after the loop keeps the fingers from carrying over into what
            // runs next.
            Input.touches = null;
        }
    }
}
