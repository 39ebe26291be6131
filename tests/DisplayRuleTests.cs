using System;
using System.Linq;
using GameScene.AudioManaging;
using GameScene.GameControlling;
using GameScene.UI.LevelSelection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DisplayRuleTests : GameTest
    {
        /// <summary>
        /// The digit objects under a number display, left to right by world x.
        /// </summary>
        private static string Digits(string display, Func<Transform, string> read)
        {
            return string.Concat(GameObject.Find(display).GetComponentsInChildren<Transform>()
                .Where(t => t.name.StartsWith("Digit") && t.gameObject.activeInHierarchy)
                .OrderBy(t => t.position.x).Select(read));
        }

        /// <summary>A two-digit level reads left to right in 3D digits at play and in the screenshot's 2D number.</summary>
        [Fact]
        public void TwoDigitLevelNumbersReadLeftToRight()
        {
            GameCenter.CurrentLevel = 12;
            Do("click Play", "wait 1");
            Assert.Equal("12", Digits("LevelNumber", t => t.name.Substring(5, 1)));
            Do("wait 4", "tap", "wait 0.2");
            while (!Ready) Host.Step();
            Do("key X", "click Screenshot");
            Assert.Equal("12", Digits("LevelNumber2D", t => t.GetComponent<Renderer>().material.mainTexture.name.Substring(6)));
        }

        /// <summary>A level's icon is picture (number - 1) % 15 of sheet (number - 1) / 15 + 1.</summary>
        [Fact]
        public void LevelIconSheetAndIndex()
        {
            GameCenter.OpenedLevel = 15;
            Do("click Levels");
            var icons = UnityEngine.Object.FindObjectsOfType<LevelIcon>();
            Assert.Same(Resources.LoadAll<Sprite>("Icons/1")[14], icons.Single(i => i.Number == 15).Image.sprite);
            GameCenter.OpenedLevel = 16;
            Do("click Close", "click Levels");
            Assert.Same(Resources.LoadAll<Sprite>("Icons/2")[0], icons.Single(i => i.Number == 16).Image.sprite);
            icons[0].Init(LevelState.Open, 30, null);
            Assert.Same(Resources.LoadAll<Sprite>("Icons/2")[14], icons[0].Image.sprite);
        }

        /// <summary>Music and sound settings made before a reload apply to the new scene's AudioCenter once GameCenter starts.</summary>
        [Fact]
        public void AudioSettingsApplyToTheNextScene()
        {
            try
            {
                AudioCenter.MusicIsOn = false;
                AudioCenter.SoundEffectIsOn = false;
                Host.LoadScene(1);
                var audio = Find<AudioCenter>();
                var music = audio.gameObject.GetComponents<AudioSource>()[1];
                Assert.True(music.enabled);
                Host.Step();
                Assert.False(music.enabled);
                Assert.All(audio.SoundsEffects, s => Assert.Equal(0, s.volume));
            }
            finally
            {
                AudioCenter.MusicIsOn = true;
                AudioCenter.SoundEffectIsOn = true;
            }
        }
    }
}
