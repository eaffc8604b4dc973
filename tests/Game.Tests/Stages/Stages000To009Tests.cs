using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Stages000To009Tests
    {
        [Fact]
        public void Stage017DropsFiveItemsInTheBoxThenShowsIntro()
        {
            Stage017 stage = StagePlay.Start<Stage017>(0);
            // The box panel is placed and sized here so the single drop point used below lands
            // inside it for every item.
            RectTransform box = stage.m_boxRangePanel.GetComponent<RectTransform>();
            box.anchoredPosition = new Vector2(21, 100);
            box.sizeDelta = new Vector2(500, 300);
            // The question text itself is the fifth item.
            GameObject[] items = { stage.m_duckImage.gameObject, stage.m_carImage.gameObject, stage.m_ballImage.gameObject, stage.m_roachImage.gameObject, stage.m_stageText.gameObject };
            // All five items are dropped at the same screen point (330, 620), each carried by the
            // pointer event as its target object.
            foreach (GameObject item in items) stage.OnObjectDrag(Harness.Pointer(new Vector2(330, 620), item));
            // AssertPassed is not used here because passing the order-0 stage ends on the
            // IntroScene instead of the next stage.
            Harness.RunSeconds(12f);
            Assert.True(GM.StageData.Get(0).isSolved);
            Assert.Equal(1, GM.GameMgr.CurStageNum);
            Assert.IsType<IntroScene>(Harness.TopScene);
            // Back from the intro returns to the stage screen, which by then holds the order-1
            // stage.
            Harness.PressBack();
            Assert.IsType<Stage088>(Harness.Scene<StageScene>().CurStage);
        }

        [Fact]
        public void Stage088CountsDownThreePresses()
        {
            Stage088 stage = StagePlay.Start<Stage088>(1);
            // Three pointer-ups on the button, with no time run between them, bring the count down
            // far enough to pass.
            for (int i = 0; i < 3; i++) stage.OnButtonPointerUp(Harness.Pointer(new Vector2(320, 568)));
            StagePlay.AssertPassed(1);
        }

        [Fact]
        public void Stage081TapsTheAnswerButton()
        {
            Stage081 stage = StagePlay.Start<Stage081>(2);
            // Both Stage081 tests let 3 s pass before any input is given.
            Harness.RunSeconds(3f);
            stage.PassGameButtonChange();
            StagePlay.AssertPassed(2);
        }

        [Fact]
        public void Stage081WrongButtonVanishesAndCostsALife()
        {
            Stage081 stage = StagePlay.Start<Stage081>(2);
            Harness.RunSeconds(3f);
            // The wrong button is the pointer target; only that button should disappear.
            stage.OnPointerDownDisappearsAButton(Harness.Pointer(new Vector2(200, 400), stage.m_wrong1Button.gameObject));
            Harness.RunSeconds(2f);
            // Afterwards the other wrong button is still active and four lives are left.
            Assert.False(stage.m_wrong1Button.gameObject.activeSelf);
            Assert.True(stage.m_wrong2Button.gameObject.activeSelf);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage021TapsTheRightAnswer()
        {
            Stage021 stage = StagePlay.Start<Stage021>(3);
            // The right answer has no handler of its own: the prefab wires it to AnswerRight.
            stage.AnswerRight(Harness.Pointer(new Vector2(320, 300)));
            StagePlay.AssertPassed(3);
        }

        [Fact]
        public void Stage021WrongTapMarksTheTappedSpot()
        {
            Stage021 stage = StagePlay.Start<Stage021>(3);
            // The tap at screen (500, 900) should be marked by the stage screen's WrongImage.
            stage.OnWrongBtnClicked(Harness.Pointer(new Vector2(500, 900)));
            // One frame is run so the mark has been placed before its local position is read.
            Harness.RunFrames(1);
            Assert.Equal(new Vector3(360, 664, 0), Harness.Scene<StageScene>().WrongImage.transform.localPosition);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage036TurnsThePhoneUpsideDown()
        {
            StagePlay.Start<Stage036>(4);
            // Input.acceleration stays at y = 0.8 for the 2 s run here and on through
            // AssertPassed.
            Input.acceleration = new Vector3(0, 0.8f, 0);
            Harness.RunSeconds(2f);
            StagePlay.AssertPassed(4);
        }

        [Fact]
        public void Stage028TapsTheBear()
        {
            Stage028 stage = StagePlay.Start<Stage028>(5);
            // No handler of its own: the prefab wires the bear to AnswerRight.
            stage.AnswerRight();
            StagePlay.AssertPassed(5);
        }

        [Fact]
        public void Stage097HoldsThePigThreeSeconds()
        {
            Stage097 stage = StagePlay.Start<Stage097>(6);
            stage.OnPigFacePointerDown();
            // Held 3 s; the pig wakes and the stage passes 1.5 s later.
            Harness.RunSeconds(4.7f);
            StagePlay.AssertPassed(6);
        }

        [Fact]
        public void Stage097LiftingEarlyRestartsTheWait()
        {
            Stage097 stage = StagePlay.Start<Stage097>(6);
            // Each hold lasts 2 s, short of the 3 s needed. Together the two holds add up to 4 s,
            // so the stage passing would mean the time had been summed instead of restarted.
            for (int i = 0; i < 2; i++)
            {
                stage.OnPigFacePointerDown();
                Harness.RunSeconds(2f);
                stage.OnPigFacePointerUp();
            }
            Harness.RunSeconds(2f);
            Assert.False(stage.IsGameOver);
            // A fill amount of zero shows the pig's progress image went back to empty on release.
            Assert.Equal(0f, stage.m_pigHead02Image.fillAmount);
        }

        [Fact]
        public void Stage041CutsCherryFirstThenPineapple()
        {
            Stage041 stage = StagePlay.Start<Stage041>(7);
            // Order matters: Cherry is cut before Pineapple, and only then is OK pressed.
            Cut(stage, "Cherry");
            Cut(stage, "Pineapple");
            stage.OnOKButtonPointerDown();
            StagePlay.AssertPassed(7);
        }

        [Fact]
        public void Stage041CuttingTheCarrotFailsAndResets()
        {
            Stage041 stage = StagePlay.Start<Stage041>(7);
            Cut(stage, "Cherry");
            // Cutting the carrot and pressing OK costs a life. After 2 s the same stage takes the
            // right cuts, which shows the earlier cuts were cleared.
            Cut(stage, "Carrot");
            stage.OnOKButtonPointerDown();
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
            Cut(stage, "Cherry");
            Cut(stage, "Pineapple");
            stage.OnOKButtonPointerDown();
            StagePlay.AssertPassed(7);
        }

        [Fact]
        public void Stage060TapsFourMiceRunningLeftAndTheText()
        {
            Stage060 stage = StagePlay.Start<Stage060>(8);
            // The text is tapped once first. Each later frame taps the mouse whenever it runs
            // left, until the counter reads "0" or 1200 frames have passed.
            stage.OnTextPointerDown(Harness.Pointer(new Vector2(320, 900)));
            for (int frame = 0; frame < 1200 && stage.m_counterText.text != "0"; frame++)
            {
                Harness.RunFrames(1);
                if (IsMouseRunningLeft(stage)) stage.OnMousePointerDown(Harness.Pointer(new Vector2(320, 568)));
            }
            StagePlay.AssertPassed(8);
        }

        [Fact]
        public void Stage060TappingAMouseRunningRightCostsALife()
        {
            Stage060 stage = StagePlay.Start<Stage060>(8);
            // 0.5 s passes first, and then the test waits for a frame where the mouse faces right
            // before tapping it.
            Harness.RunSeconds(0.5f);
            Harness.RunUntil(() => IsMouseRunningRight(stage));
            stage.OnMousePointerDown(Harness.Pointer(new Vector2(320, 568)));
            Harness.RunFrames(1);
            // One frame after the wrong tap the alert frame is shown; the lost life is checked 2 s
            // later.
            Assert.True(stage.m_alertFrameImage.gameObject.activeSelf);
            Harness.RunSeconds(2f);
            Assert.Equal(4, GM.GameMgr.Lives);
        }

        [Fact]
        public void Stage042TapsTheButtonLabelled14()
        {
            Stage042 stage = StagePlay.Start<Stage042>(9);
            GameObject button = stage.UIGroup.transform.GetChild(0).gameObject;
            // The first button's label is set to "14", which makes that button the one holding the
            // answer the stage looks for.
            button.transform.GetChild(0).GetComponent<Text>().text = "14";
            stage.OnPointerDownRoundBtnImage(Harness.Pointer(new Vector2(320, 568), button));
            StagePlay.AssertPassed(9);
        }

        private static void Cut(Stage041 stage, string item)
        {
            // A new, bare GameObject named after the item stands in as the pointer target, so only
            // its name tells the stage what was cut.
            stage.OnObjectPointerDown(Harness.Pointer(new Vector2(320, 568), new GameObject(item + " Image")));
        }

        // Facing left (rotation 0), the mouse runs from x 1200 to -1200: only those runs count.
        private static bool IsMouseRunningLeft(Stage060 stage)
        {
            return stage.m_mouseImage.gameObject.activeSelf && stage.m_mouseImage.transform.rotation == Quaternion.AngleAxis(0, Vector3.up);
        }

        private static bool IsMouseRunningRight(Stage060 stage)
        {
            // A rotation of 180 degrees about the y axis means the mouse faces right. Such a run
            // must not be tapped.
            return stage.m_mouseImage.gameObject.activeSelf && stage.m_mouseImage.transform.rotation == Quaternion.AngleAxis(180, Vector3.up);
        }
    }
}
