/*
 * Drives the game's menus through the GameTest helper Do, which runs text commands such as "click
 * Name", "wait seconds" and "tap". After each step the tests check which screens are active, the
 * static game state, button sprites and the text gathered in Output. Each test follows one menu
 * flow: the settings level and audio toggles and how they survive a Home reload, the how-to-play
 * screen's timing, pause and resume, and the screenshot preview and share. Application.platform,
 * the audio flags and Screen.width are shared across tests, so the tests that change them set them
 * back in finally blocks to Android, music and sound on, and a width of 1080.
 */
using System.IO;
using Example;
using GameScene.AudioManaging;
using GameScene.GameControlling;
using GameScene.ScoreManaging;
using GameScene.Socials.ScreenshotScripts;
using GameScene.UI.SettingsMenu;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Takes a screen root from SceneBuilder.Screens by name. The tests read its activeSelf to
        /// see which screen is currently shown.
        /// </summary>
        private static GameObject Screen(string name)
        {
            return SceneBuilder.Screens[name];
        }

        /// <summary>
        /// Returns the sprite name on the named button's Image. The toggle buttons swap sprites, so
        /// a name such as MusicOff shows which state the button is drawing.
        /// </summary>
        private static string Picture(string button)
        {
            return GameObject.Find(button).GetComponent<Image>().sprite.name;
        }

        /// <summary>Level - and + (never below 1), music and sound kept across a reload, social and store pages.</summary>
        [Fact]
        public void SettingsChangeLevelAudioAndOpenPages()
        {
            try
            {
                // Minus is pressed before any Plus, so the assertions show that at level 1 the
                // level stays at 1 and does not drop below it. Plus then raises both the stored
                // level and the label to 2.
                Do("click Settings", "click Minus");
                var label = Find<SettingsLevelDisplay>().DisplayLevel;
                Assert.Equal(1, GameCenter.CurrentLevel);
                Assert.Equal("Level 1", label.text);
                Do("click Plus");
                Assert.Equal(2, GameCenter.CurrentLevel);
                Assert.Equal("Level 2", label.text);

                // Both toggles start on, because the finally block restores them, so one click on
                // each turns it off.
                Do("click Music", "click Sound");
                Assert.False(AudioCenter.MusicIsOn);
                Assert.False(AudioCenter.SoundEffectIsOn);
                Assert.Equal("MusicOff", Picture("Music"));
                Assert.Equal("SoundOff", Picture("Sound"));
                var audio = Find<AudioCenter>();
                // Index 1 is the second AudioSource on the AudioCenter object. Muting must disable
                // it and set every sound effect's volume to zero.
                Assert.False(audio.gameObject.GetComponents<AudioSource>()[1].enabled);
                Assert.All(audio.SoundsEffects, s => Assert.Equal(0, s.volume));
                // Play starts a game, and the log must show the start sound being played as muted.
                Do("click Facebook", "click Twitter", "click Back", "click Play");
                Assert.Contains("[audio] plays StartPlayGame (muted)", Output.ToString());
                // Home reloads the scene. Settings must still show both toggles off afterwards,
                // which shows the choices outlive the old scene's objects.
                Do("click Pause", "click Home", "click Settings");
                Assert.False(AudioCenter.MusicIsOn);
                Assert.Equal("MusicOff", Picture("Music"));
                Assert.Equal("SoundOff", Picture("Sound"));
                Do("click Music");
                Assert.True(AudioCenter.MusicIsOn);
                Assert.Equal("MusicOn", Picture("Music"));

                // Rate is clicked three times: on the Android default, as iPhone, and as Linux.
                // Only four OpenURL lines are expected: the two social pages plus one Android and
                // one iOS store address. So the Linux click opens nothing.
                Do("click Back", "click Rate");
                Application.platform = RuntimePlatform.IPhonePlayer;
                Do("click Rate");
                Application.platform = RuntimePlatform.LinuxPlayer;
                Do("click Rate");
                var text = Output.ToString();
                Assert.Contains("OpenURL: https://www.facebook.com/examplestudio", text);
                Assert.Contains("OpenURL: https://twitter.com/examplestudio", text);
                // The trailing newline makes the match end right after "apps", so a longer store
                // address would not count.
                Assert.Contains("OpenURL: https://play.google.com/store/apps\n", text);
                Assert.Contains("OpenURL: https://itunes.apple.com/us/app/", text);
                Assert.Equal(4, text.Split("OpenURL:").Length - 1);
                // No command may report that its target is not on screen.
                Assert.DoesNotContain("is not on screen", text);
            }
            finally
            {
                // The platform and audio flags are restored here even if an assertion failed,
                // because later tests in the same process read them.
                Application.platform = RuntimePlatform.Android;
                AudioCenter.MusicIsOn = true;
                AudioCenter.SoundEffectIsOn = true;
            }
        }

        /// <summary>How to play opens with its animation; Close switches back only after the 0.5 s hide clip.</summary>
        [Fact]
        public void HowToPlayOpensAndClosesAfterItsAnimation()
        {
            Do("click HowToPlay");
            Assert.True(Screen("HowToPlay").activeSelf);
            Assert.False(Screen("StartMenu").activeSelf);

            // The hide clip runs 0.5 s. At 0.4 s HowToPlay is still active; after another 0.2 s
            // (0.6 s in all) StartMenu has replaced it.
            Do("click Close", "wait 0.4");
            Assert.True(Screen("HowToPlay").activeSelf);
            Do("wait 0.2");
            Assert.False(Screen("HowToPlay").activeSelf);
            Assert.True(Screen("StartMenu").activeSelf);
        }

        /// <summary>Pause stops time and shooting and hides the between-levels menu; Resume restores; Home reloads.</summary>
        [Fact]
        public void PauseStopsTimeAndShootingAndHomeReloads()
        {
            // The host is stepped until Ready turns true, so the pause is tested against a shot
            // that is ready to fire.
            Play();
            while (!Ready) Host.Step();
            // The tap is made while paused and must not shoot: Ready is still true afterwards.
            // After Resume the same tap does shoot and clears Ready.
            Do("click Pause", "tap");
            Assert.True(Screen("PauseMenu").activeSelf);
            Assert.Equal(0, Time.timeScale);
            Assert.False(Find<PlayerControl>().enabled);
            Assert.True(Ready);

            Do("click Resume");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Find<PlayerControl>().enabled);
            Do("tap");
            Assert.False(Ready);

            // One second after a passed level the between-levels MenuBackground is up. Pausing
            // must hide it in favour of PauseMenu.
            PassLevel();
            Do("wait 1");
            Assert.True(Screen("MenuBackground").activeSelf);
            Do("click Pause");
            Assert.False(Screen("MenuBackground").activeSelf);
            Assert.True(Screen("PauseMenu").activeSelf);
            // A reference to the old GameCenter is kept so that NotSame can prove Home built a
            // fresh scene. Leaving from a paused state must also put timeScale back to 1.
            var gameCenter = Find<GameCenter>();
            Do("click Home");
            Assert.Equal(1, Time.timeScale);
            Assert.NotSame(gameCenter, Find<GameCenter>());
            Assert.True(Screen("StartMenu").activeSelf);
            Assert.False(Screen("PauseMenu").activeSelf);
            Assert.Empty(Host.Errors);
        }

        /// <summary>The screenshot preview (9:16 crop, label, passed level), Close, and Share saving ScreenShot.png.</summary>
        [Fact]
        public void ScreenshotPreviewCloseAndShare()
        {
            Play();
            PassLevel();
            Do("wait 1");
            var score = Find<ScoreCenter>().TotalScoreDisplay;
            var display = GameObject.Find("ScreenShotDisplay").GetComponent<Renderer>();
            var shot = GameObject.Find("Screenshot").GetComponent<Button>();
            // The click is invoked directly so the frame can be checked. The total score must be
            // hidden right after the click and visible again after one Host.Step.
            shot.onClick.Invoke();
            Assert.False(score.enabled);
            Host.Step();
            Assert.True(score.enabled);
            var texture = display.material.mainTexture;
            Assert.True(display.enabled);
            // At a width of 1080 the captured texture is 1080×1920. That is already 9:16, so
            // nothing is cropped.
            Assert.Equal((1080, 1920), (texture.width, texture.height));
            Do("wait 1");
            Assert.True(Screen("ScreenShotPreview").activeSelf);
            Assert.False(Screen("MenuBackground").activeSelf);
            Do("look");
            Assert.Contains("label Label1, level 1", Output.ToString());

            Do("click Close");
            Assert.False(display.enabled);
            Assert.False(Screen("ScreenShotPreview").activeSelf);
            Assert.True(Screen("MenuBackground").activeSelf);
            // Closing the preview also leaves the 2D level number text hidden.
            Assert.False(Find<LevelNumberDisplay2D>().LevelText.activeSelf);

            // With the width at 1440 and the height still 1920, a 9:16 crop is 1920×9/16 = 1080
            // wide, which is 0.75 of 1440. The scale is therefore (0.75, 1), the offset (1 −
            // 0.75)/2 = 0.125 centres the crop, and the texture itself stays 1440 wide.
            UnityEngine.Screen.width = 1440;
            try
            {
                Do("click Screenshot");
                Assert.Equal(new Vector2(0.75f, 1), display.material.GetTextureScale("_MainTex"));
                Assert.Equal(0.125f, display.material.GetTextureOffset("_MainTex").x, 4);
                Assert.Equal(1440, display.material.mainTexture.width);
            }
            finally
            {
                UnityEngine.Screen.width = 1080;
            }
            // The second shot shows Label2, so the label changes from one screenshot to the next.
            // Share writes ScreenShot.png into DataPath; it is loaded into a 2×2 texture, which
            // LoadImage resizes to the file's 460×768.
            Do("look", "click Close", "click Share");
            Assert.Contains("label Label2, level 1", Output.ToString());
            var file = Path.Combine(DataPath, "ScreenShot.png");
            var saved = new Texture2D(2, 2);
            Assert.True(saved.LoadImage(File.ReadAllBytes(file)));
            Assert.Equal((460, 768), (saved.width, saved.height));
            Assert.Contains("Share: \"OMG I am addicted", Output.ToString());
            Assert.True(score.enabled);
        }
    }
}
