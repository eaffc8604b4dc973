using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Stages000To009Tests
    {
        [Fact]
        public void Stage088CountsDownThreePresses()
        {
            Stage088 stage = StagePlay.Start<Stage088>(1);
            for (int i = 0; i < 3; i++) stage.OnButtonPointerUp(Harness.Pointer(new Vector2(320, 568)));
            StagePlay.AssertPassed(1);
        }
    }
}
