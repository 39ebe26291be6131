using System;
using System.Linq;
using Example;
using GameScene.ColorsObject;
using GameScene.ColorsObject.Delivery;
using GameScene.Environment;
using GameScene.GameControlling;
using GameScene.ScoreManaging;
using GameScene.UI.AdUI;
using GameScene.UI.LevelSelection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class GameplayTests : GameTest
    {
        /// <summary>
        /// The digits under the 3D level number, read left to right.
        /// </summary>
        private static string ShownNumber()
        {
            return string.Concat(GameObject.Find("LevelNumber").GetComponentsInChildren<Transform>()
                .Where(t => t.name.StartsWith("Digit") && t.gameObject.activeInHierarchy).OrderBy(t => t.position.x).Select(t => t.name[5]));
        }

        /// <summary>
        /// Whether the object stands on the current platform, which is at the delivery point.
        /// </summary>
        private static bool Delivered(ColoringObject target)
        {
            var delivery = Find<DeliveryCenter>();
            return target.transform.parent.parent == delivery.CurrentPlatform.transform
                && Vector3.Distance(delivery.CurrentPlatform.transform.position, delivery.DeliveryPoint.position) < 0.001f;
        }

        /// <summary>
        /// A fresh read of Data.sav, as the next start would make.
        /// </summary>
        private static int SavedLevel()
        {
            return ((SavingDataManager)Activator.CreateInstance(typeof(SavingDataManager), true)).PassedLevels;
        }

        private static bool Shown(string screen)
        {
            return SceneBuilder.Screens[screen].activeInHierarchy;
        }

        /// <summary>
        /// Whether the podium's light has settled near the colour.
        /// </summary>
        private static bool PodiumLit(Color color)
        {
            var light = Find<PodiumBacklight>()._renderer[0].material.GetColor("_EmissionColor");
            return Mathf.Abs(light.r - color.r) + Mathf.Abs(light.g - color.g) + Mathf.Abs(light.b - color.b) < 0.05f;
        }

        /// <summary>
        /// Misses once and waits for what follows (the next object or the offer).
        /// </summary>
        private static ColoringObject Miss()
        {
            var before = Target;
            MissOne();
            Do("wait 5");
            return before;
        }

        /// <summary>Play brings level 1's object to the delivery point, a loaded bullet of an unpainted colour, the podium light in its colour and the number 1.</summary>
        [Fact]
        public void PlayDeliversObjectAndLoadsBullet()
        {
            Do("click Play", "wait 5");
            Assert.Equal(1, Target.Number);
            Assert.True(Delivered(Target));
            Assert.True(Ready);
            Assert.Contains(LoadedBullet.Color, Target.YetUnpaintedColors);
            Assert.True(PodiumLit(LoadedBullet.GetComponent<Renderer>().material.color));
            Assert.Equal("1", ShownNumber());
            Assert.Empty(Host.Errors);
        }

        /// <summary>The tutorial ignores taps in its first second, then a tap hides it and gives shooting back.</summary>
        [Fact]
        public void TutorialIgnoresEarlyTapThenHides()
        {
            var control = GameObject.Find("Player").GetComponent<PlayerControl>();
            Do("click Play", "wait 0.5", "tap");
            Assert.True(Shown("Tutorial"));
            Assert.False(control.enabled);
            Do("wait 0.6", "tap");
            Assert.False(Shown("Tutorial"));
            Assert.True(control.enabled);
        }

        /// <summary>A right shot paints the part in front, adds 1 to the shown and kept total, and reloads an unpainted colour.</summary>
        [Fact]
        public void RightShotPaintsAndScores()
        {
            Play();
            var part = PaintOne();
            Do("wait 1.5");
            Assert.Equal(PartState.Painted, part.State);
            Assert.Equal("1", Find<ScoreCenter>().TotalScoreDisplay.text);
            Assert.Equal(1, PlayerPrefs.GetInt("totalScore"));
            Assert.True(Ready);
            Assert.DoesNotContain(part.Color, Target.YetUnpaintedColors);
            Assert.Contains(LoadedBullet.Color, Target.YetUnpaintedColors);
            Assert.Empty(Host.Errors);
        }

        /// <summary>A wrong colour shows a minus, keeps the score at 0, bursts the object and brings the next; a shot at nothing reloads.</summary>
        [Fact]
        public void MissBurstsObjectAndEmptyShotReloads()
        {
            Play();
            var first = Target;
            for (int i = 0; i < 3600 && !(Ready && Front() == null); i++) Host.Step();
            Do("tap");
            Assert.False(Ready);
            Do("wait 2.5");
            Assert.True(Ready);
            Assert.Same(first, Target);
            Assert.All(first.Parts, p => Assert.Equal(PartState.NonColored, p.State));

            MissOne();
            Do("wait 0.2");
            Assert.Contains(Object.FindObjectsOfType<FlyingScoreDisplay>(), s => s.Sign.sprite.name == "Minus");
            Assert.Equal("0", Find<ScoreCenter>().TotalScoreDisplay.text);
            Assert.All(first.Parts, p => Assert.NotEqual(first.transform, p.transform.parent));
            Do("wait 4");
            Assert.NotSame(first, Target);
            Assert.True(Delivered(Target));
            Assert.Empty(Host.Errors);
        }

        /// <summary>The last part painted splashes the gates, puts the podium light back, saves the level, opens the next and shows the menu; Next brings level 2 and its number.</summary>
        [Fact]
        public void LevelPassedThenNext()
        {
            Play();
            PassLevel();
            Do("wait 3");
            Assert.True(PodiumLit(Find<PodiumBacklight>().DefaultColor));
            var splash = GameObject.Find("Splash(Clone)");
            Assert.Equal(GameObject.Find("SplashPosition").transform.position, splash.transform.position);
            Assert.Equal(1, SavedLevel());
            Assert.Equal(2, GameCenter.OpenedLevel);
            Assert.True(Shown("MenuBackground"));
            Do("click Next", "wait 6");
            Assert.False(Shown("MenuBackground"));
            Assert.Equal(2, Target.Number);
            Assert.True(Delivered(Target));
            Assert.Equal("2", ShownNumber());
            Assert.Empty(Host.Errors);
        }

        /// <summary>The 3rd miss offers help, Skip brings the next object, an ad closed early gives nothing, watching gives 0.65 speed, the next offer skips the level; with no ad ready misses only bring the next object.</summary>
        [Fact]
        public void HelpAfterMisses()
        {
            var offer = SceneBuilder.Screens["AlleviateMenu"];
            try
            {
                Play();
                Miss();
                Miss();
                Assert.False(offer.activeSelf);
                Miss();
                Assert.True(offer.activeSelf);
                Assert.False(Delivered(Target));
                Do("click Skip", "wait 5");
                Assert.False(offer.activeSelf);
                Assert.True(Delivered(Target));

                Miss();
                Miss();
                Miss();
                Assert.True(offer.activeSelf);
                Assert.Equal("SlowerTurning", offer.GetComponent<AlleviateMenu>().Display.sprite.name);
                // Closed before the end: no reward approved, so no help and the offer stays.
                Do("send ApplovinListener onAppLovinEventReceived HIDDENREWARDED", "wait 1");
                Assert.True(offer.activeSelf);
                Assert.Equal(AlleviationType.None, Find<AlleviationChecker>().AlleviationType);

                Do("click Watch", "wait 5");
                Assert.False(offer.activeSelf);
                Assert.Equal(AlleviationType.FirstDegree, Find<AlleviationChecker>().AlleviationType);
                float start = Target.transform.eulerAngles.y;
                Do("wait 1");
                // Level 1 turns at 25 degrees a second; 0.65 of that is 16.25.
                Assert.InRange(Math.Abs((Target.transform.eulerAngles.y - start + 540) % 360 - 180), 15.5f, 17f);

                Miss();
                Assert.True(offer.activeSelf);
                Assert.Equal("SkipLevel", offer.GetComponent<AlleviateMenu>().Display.sprite.name);
                // The ready ad was loaded at start; it is used up by this show and the reload fails.
                AppLovin.HasAds = false;
                Do("click Watch", "wait 6");
                Assert.False(offer.activeSelf);
                Assert.Equal(1, SavedLevel());
                Assert.Equal(2, GameCenter.CurrentLevel);
                Assert.Equal(2, Target.Number);

                for (int i = 0; i < 3; i++)
                {
                    var before = Miss();
                    Assert.False(offer.activeSelf);
                    Assert.NotSame(before, Target);
                    Assert.True(Delivered(Target));
                }
                Assert.Empty(Host.Errors);
            }
            finally
            {
                AppLovin.HasAds = true;
                AppLovin.LoadRewardedInterstitial();
            }
        }

        /// <summary>One icon per level, pictures for opened and the lock for locked, the newest animates, the rim marks the current; a locked icon only moves the rim, an opened one plays it.</summary>
        [Fact]
        public void LevelsMenuSelectsAndPlays()
        {
            Play();
            PassLevel();
            Do("wait 3", "click Pause", "click Home", "wait 0.1", "click Levels");
            var icons = Object.FindObjectsOfType<LevelIcon>().OrderBy(i => i.Number).ToArray();
            var sheet = Resources.LoadAll<Sprite>("Icons/1");
            Assert.Equal(16, icons.Length);
            Assert.Same(sheet[0], icons[0].Image.sprite);
            Assert.Same(sheet[1], icons[1].Image.sprite);
            Assert.All(icons.Skip(2), i => Assert.Equal("Close", i.Image.sprite.name));
            Assert.Equal(new[] { 2 }, icons.Where(i => i.Animator.enabled).Select(i => i.Number));
            var rim = GameObject.Find("Rim").transform;
            Assert.Equal(2, rim.GetChild(0).GetComponent<LevelIcon>().Number);

            Do("click LevelIcon(Clone) 5", "wait 0.5");
            Assert.Equal(5, rim.GetChild(0).GetComponent<LevelIcon>().Number);
            Assert.Equal(2, GameCenter.CurrentLevel);
            Assert.True(Shown("LevelsMenu"));

            Do("click LevelIcon(Clone) 1", "wait 0.1");
            Assert.Equal(1, GameCenter.CurrentLevel);
            Assert.Equal(1, rim.GetChild(0).GetComponent<LevelIcon>().Number);
            Assert.True(Shown("LevelsMenu"));
            Do("wait 0.15");
            Assert.False(Shown("LevelsMenu"));
            Assert.True(Shown("GameUI"));
            Do("wait 5");
            Assert.Equal(1, Target.Number);
            Assert.Empty(Host.Errors);
        }
    }
}
