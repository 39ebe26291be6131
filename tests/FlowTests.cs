using System.Linq;
using GameScene.ColorsObject;
using GameScene.GameControlling;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlowTests : GameTest
    {
        [Fact]
        public void Smoke()
        {
            Play();
            var part = PaintOne();
            Do("wait 0.5");
            Assert.Equal(PartState.Painted, part.State);
            Do("look");
            MissOne();
            Do("wait 4", "look");
            PassLevel();
            Do("wait 3", "look", "click Next", "wait 6", "look");
            Assert.Empty(Host.Errors);
        }
    }
}
