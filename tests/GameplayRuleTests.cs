/*
 * Tests gameplay helpers by building them directly and calling their methods, not by going through
 * the example's commands. It covers the miss counter that leads to the help offer, the rotation
 * speed states and bilateral turning, the frame and time scheduler, the object and platform pools,
 * and the platform movers. Each test inherits the fresh game that GameTest's constructor starts.
 * Host.Step and Host.Run move that game on by a frame or by seconds between assertions.
 */
using System.Collections.Generic;
using System.Linq;
using GameScene.ColorsObject;
using GameScene.ColorsObject.Rotation;
using GameScene.ColorsObject.SideMoving;
using GameScene.GameControlling;
using GameScene.HelpOptimization;
using GameScene.Pools;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameplayRuleTests : GameTest
    {
        /// <summary>
        /// Uses up or loads the stand-in's rewarded ad without the game's listener hearing of it.
        /// </summary>
        private static void SetRewardedReady(bool ready)
        {
            AppLovin.SetUnityAdListener("Nobody");
            AppLovin.HasAds = ready;
            if (ready) AppLovin.LoadRewardedInterstitial();
            else AppLovin.ShowRewardedInterstitial();
            AppLovin.SetUnityAdListener("ApplovinListener");
            AppLovin.HasAds = true;
        }

        /// <summary>With no rewarded ad ready a miss runs the fallback and is not counted toward the offer.</summary>
        [Fact]
        public void AttempCheckerSkipsMissesWithNoAdReady()
        {
            int fired = 0, fallbacks = 0;
            var checker = new AttempChecker(new Attemp { AttempNumber = 2, OnAttemp = () => fired++ });
            try
            {
                // Trace with AttempNumber 2. The first miss, with an ad ready, counts 1 of 2 and
                // runs the fallback (fallbacks = 1). The second miss, with no ad, runs only the
                // fallback and leaves the count at 1 (fallbacks = 2). The third miss, with an ad
                // ready again, brings the count to 2 and fires OnAttemp instead of the fallback,
                // giving (1, 2).
                checker.IncreaseAttemp(() => fallbacks++);
                SetRewardedReady(false);
                checker.IncreaseAttemp(() => fallbacks++);
                Assert.Equal((0, 2), (fired, fallbacks));
                SetRewardedReady(true);
                checker.IncreaseAttemp(() => fallbacks++);
                Assert.Equal((1, 2), (fired, fallbacks));
            }
            finally
            {
                SetRewardedReady(true);
            }
        }

        /// <summary>Speed states call back at their bounds, the sinusoid swings between min and max, the winning spin settles at 100, bilateral turning reverses.</summary>
        [Fact]
        public void RotationStates()
        {
            var reached = new List<float>();
            // Each GetSpeed call moves the speed by 1 here: 10 becomes 11, then 12. The callback
            // fires only on the call that passes the 11.5 bound, and it passes the value reached,
            // 12, not the bound itself.
            var up = new Acceleration(10, 11.5f, 50, reached.Add);
            Assert.Equal(11, up.GetSpeed(), 3);
            Assert.Empty(reached);
            Assert.Equal(12, up.GetSpeed(), 3);
            var down = new Deacceleration(10, 8.5f, 50, reached.Add);
            Assert.Equal(9, down.GetSpeed(), 3);
            Assert.Equal(8, down.GetSpeed(), 3);
            Assert.Equal(new[] { 12f, 8f }, reached.Select(x => (float)System.Math.Round(x, 3)));

            var sinusoid = new SinusoidSpeed(10, 20, 100);
            var speeds = Enumerable.Range(0, 400).Select(_ => sinusoid.GetSpeed()).ToList();
            // The swing must reach 20, then fall to 10, then reach 20 again within 400 calls. The
            // range 7 to 23 below allows some overshoot past the min and max.
            int top = speeds.FindIndex(s => s >= 20);
            int bottom = speeds.FindIndex(top, s => s <= 10);
            Assert.True(top > 0 && bottom > top && speeds.FindIndex(bottom, s => s >= 20) > bottom);
            Assert.All(speeds, s => Assert.InRange(s, 7, 23));

            var target = new GameObject("Turning").transform;
            Host.Step();
            var bilateral = new BilateralRotation(target, 0.04f, new PermanentSpeed(50), RotationDirection.Clockwise);
            // The first two turns keep Clockwise. The third flips Direction, and the angle is then
            // expected to be 1 degree.
            bilateral.Rotate();
            bilateral.Rotate();
            Assert.Equal(RotationDirection.Clockwise, bilateral.Direction);
            bilateral.Rotate();
            Assert.Equal(RotationDirection.Counterclockwise, bilateral.Direction);
            Assert.Equal(1, target.eulerAngles.y, 3);

            Do("click Play", "wait 5");
            Target.RotationController.StartWinnigRotation();
            Do("wait 1");
            // The first second after StartWinnigRotation lets the spin settle. The next half
            // second must then turn 50 degrees, which is 100 a second. Adding 360 before the
            // modulo handles a wrap past 0: from 350 to 40 gives (40 - 350 + 360) % 360 = 50.
            float start = Target.transform.eulerAngles.y;
            Do("wait 0.5");
            Assert.Equal(50, (Target.transform.eulerAngles.y - start + 360) % 360, 1);
        }

        /// <summary>A CoroutineSimulator frame entry fires on its Nth frame, a time entry after its seconds.</summary>
        [Fact]
        public void CoroutineSimulatorFrameAndTime()
        {
            int frames = 0, timed = 0;
            // The argument 3 is a frame count, so this entry must stay silent for two Steps and
            // fire on the third. The float 0.5 is seconds, so that entry fires only once 0.4 and
            // then 0.1 seconds have run. The final check shows the frame entry fires once and not
            // again.
            CoroutineSimulator.Singelton.Run(() => frames++, 3);
            CoroutineSimulator.Singelton.Run(() => timed++, 0.5f);
            Host.Step();
            Host.Step();
            Assert.Equal(0, frames);
            Host.Step();
            Assert.Equal(1, frames);
            Host.Run(0.4f);
            Assert.Equal(0, timed);
            Host.Run(0.1f);
            Assert.Equal(1, timed);
            Assert.Equal(1, frames);
        }

        /// <summary>The object pool keeps one level back and hands a returned object out again; platforms come last-in first.</summary>
        [Fact]
        public void PoolsReuseAndSwitch()
        {
            var pool = ColoringObjectPool.Singelton;
            var levelOne = Enumerable.Range(0, pool.transform.childCount).Select(i => pool.transform.GetChild(i).GetComponent<ColoringObject>()).ToArray();
            Assert.Equal(3, levelOne.Length);
            pool.SwitchPool(2);
            // A frame passes after each switch before the check of which objects still exist. The
            // checks use == rather than Assert.Null or Assert.NotNull, so they go through
            // UnityEngine.Object's equality and not the bare reference.
            Host.Step();
            Assert.All(levelOne, o => Assert.True(o != null));
            // An object handed back with TakeColoringObject is the next one GetColoringObject
            // gives out.
            var taken = pool.GetColoringObject();
            pool.TakeColoringObject(taken);
            Assert.Same(taken, pool.GetColoringObject());
            pool.SwitchPool(3);
            Host.Step();
            // After a second switch, level one is two levels back, and all three of its objects
            // are gone.
            Assert.All(levelOne, o => Assert.True(o == null));

            var platforms = PlatformPool.Singelton;
            var p1 = platforms.GetPlatform();
            var p2 = platforms.GetPlatform();
            platforms.TakePlatform(p1);
            platforms.TakePlatform(p2);
            // Platforms come back in reverse order of return: p2 was returned last, so it comes
            // out first.
            Assert.Same(p2, platforms.GetPlatform());
            Assert.Same(p1, platforms.GetPlatform());
        }

        /// <summary>SideMovingState reverses at the box edge; ReturnToStart settles at its start and stops.</summary>
        [Fact]
        public void PlatformMoverStates()
        {
            var platform = new GameObject("Moving").transform;
            var side = new SideMovingState(platform, Vector3.zero, 10, Vector3.right, 0.5f);
            // Each Move steps 0.2 here: 0.2, then 0.4, then 0.6, which passes the 0.5 edge. The
            // fourth Move then goes back to 0.4 instead of on to 0.8.
            for (int i = 0; i < 3; i++) side.Move();
            Assert.Equal(0.6f, platform.position.x, 3);
            side.Move();
            Assert.Equal(0.4f, platform.position.x, 3);

            platform.position = new Vector3(1.5f, 0, 0);
            var back = new ReturnToStart(platform, Vector3.zero, 4.5f);
            // Starting 1.5 away, a hundred Moves must bring the platform within 0.005 of its
            // start.
            for (int i = 0; i < 100; i++) back.Move();
            Assert.True(platform.position.magnitude < 0.005f);
            platform.position = Vector3.right;
            // Once ReturnToStart has settled it stops. A platform moved away afterwards stays
            // where it was put.
            back.Move();
            Assert.Equal(Vector3.right, platform.position);
        }
    }
}
