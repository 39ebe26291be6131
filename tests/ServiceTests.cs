/*
 * Tests the game's services: saved progress read by a fresh process, achievement and leaderboard
 * reports, ad timing, developer-only tools, and the backdrop and props. Like MenuTests, it drives
 * the game with Do commands and inspects Output, PlayerPrefs and singletons. The constructor
 * counts GameCenter's MissShot events, and Miss uses that count to produce exactly one counted
 * miss per call. The save singleton, the platform, the next ad result, the Chit flag and the
 * builder registered for scene 1 are all shared state, so each test that changes one restores it
 * in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using AdsManaging;
using Example;
using GameScene.ColorsObject;
using GameScene.GameControlling;
using GameScene.HelpingScripts;
using GameScene.UI.SettingsMenu;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
    public class ServiceTests : GameTest
    {
        /// <summary>
        /// This is a serializable type other than the game's save data. Writing it to Data.sav
        /// shows that loading refuses a file holding another type.
        /// </summary>
        [Serializable]
        private class OtherData
        {
            public int Level = 5;
        }

        private string Text
        {
            get { return Output.ToString(); }
        }

        /// <summary>
        /// Splitting on a line gives one more piece than the number of matches, so two matches give
        /// three pieces and a count of 2.
        /// </summary>
        private int Count(string line)
        {
            return Text.Split(line).Length - 1;
        }

        /// <summary>
        /// Clears SavingDataManager's private static _instance by reflection. The next Singelton
        /// access then builds a new instance, which is how the test makes it read Data.sav again.
        /// </summary>
        private static void ResetSave()
        {
            typeof(SavingDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private int _misses;

        public ServiceTests()
        {
            // xUnit creates a new class instance for each test, so every test starts this counter
            // at zero.
            Find<GameCenter>().MissShot += () => _misses++;
        }

        /// <summary>
        /// Shoots until a miss counts, then waits; the help offer, if it comes, is answered with the command given.
        /// </summary>
        private void Miss(string onOffer = "click Skip")
        {
            // The loop remembers the count, then shoots and waits 0.5 s at a time until MissShot
            // has raised it. The three-second wait afterwards gives the help offer time to appear.
            for (int before = _misses; _misses == before; Do("wait 0.5")) MissOne();
            Do("wait 3");
            // The offer is optional. By default it is declined with Skip; tests pass "click Watch"
            // to accept it.
            if (SceneBuilder.Screens["AlleviateMenu"].activeSelf) Do(onOffer);
        }

        /// <summary>A new process starts at the first level not passed; other saved types are refused; totals in PlayerPrefs.</summary>
        [Fact]
        public void SavedProgressIsReadByTheNextStart()
        {
            Play();
            PassLevel();
            Do("wait 1", "click Next", "wait 6");
            PassLevel();
            Assert.Equal(5, PlayerPrefs.GetInt("totalScore"));
            Assert.Equal(2, PlayerPrefs.GetInt("_sniperAttemp"));
            // No ads is saved here so that the child process can show it honours the flag.
            SavingDataManager.Singelton.IsNoAds = true;

            // Runs the built program as a child dotnet process whose PERSISTENT_DATA_PATH is this
            // test's DataPath, so it reads the same save. Input is closed before reading so the
            // child reaches the end of its commands, and output is read to the end before
            // WaitForExit. After two passes it must start at level 3, show a total of 5, and show
            // no banner during its 11 seconds.
            var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                Environment = { ["PERSISTENT_DATA_PATH"] = DataPath }
            };
            using (var child = Process.Start(start))
            {
                child.StandardInput.Write("look\nwait 11\nquit\n");
                child.StandardInput.Close();
                var shown = child.StandardOutput.ReadToEnd();
                child.WaitForExit();
                Assert.Contains("Level: current 3, opened 3", shown);
                Assert.Contains("Total score: 5", shown);
                Assert.DoesNotContain("showing the banner", shown);
            }

            // Data.sav is overwritten with OtherData, and the reset singleton must then throw
            // SerializationException. The second reset clears the field again so later code starts
            // afresh.
            using (var file = File.Create(Path.Combine(DataPath, "Data.sav")))
            {
                new BinaryFormatter().Serialize(file, new OtherData());
            }
            ResetSave();
            try
            {
                Assert.Throws<SerializationException>(() => SavingDataManager.Singelton);
            }
            finally
            {
                ResetSave();
            }
        }

        /// <summary>Sniper, luckless, televiewer and regular (once a day) achievements under their ids; leaderboard posts, login and screens.</summary>
        [Fact]
        public void AchievementsAndLeaderboard()
        {
            Play();
            PassLevel();
            Assert.Contains("[social] score 2 on YOUR_ANDROID_LEADERBOARD_ID", Text);
            Assert.Contains("[social] achievement sniper_1 at 100%", Text);
            // Levels 2 and 3 are won with the key X developer win. Three straight passes must
            // report sniper_3.
            for (int level = 2; level <= 3; level++)
            {
                Do("wait 1", "click Next", "wait 6", "key X");
            }
            Assert.Contains("[social] achievement sniper_3 at 100%", Text);

            // On level 4 the first miss sets _sniperAttemp back to 0. luckless_2 appears only
            // after the second miss. televiewer_3 is still absent after two watched offers and
            // appears together with luckless_5 on the fifth miss.
            Do("wait 1", "click Next", "wait 6");
            Miss();
            Assert.Equal(0, PlayerPrefs.GetInt("_sniperAttemp"));
            Assert.DoesNotContain("luckless_2", Text);
            Miss();
            Assert.Contains("[social] achievement luckless_2 at 100%", Text);
            Miss("click Watch");
            Assert.Contains("[social] achievement televiewer_1 at 100%", Text);
            Miss("click Watch");
            Assert.DoesNotContain("televiewer_3", Text);
            Miss();
            Assert.Contains("[social] achievement luckless_5 at 100%", Text);
            Assert.Contains("[social] achievement televiewer_3 at 100%", Text);

            Assert.DoesNotContain("regular_1", Text);
            // lastDay is set to one tick before today's midnight, stored as a DateTime binary
            // string, so the reloaded scene counts a new day and reports regular_1.
            PlayerPrefs.SetString("lastDay", DateTime.Now.Date.AddTicks(-1).ToBinary().ToString());
            Do("click Pause", "click Home", "send LeaderBoardUI OnLogin x", "click Achievements", "click Leaderboard");
            Assert.Contains("[social] achievement regular_1 at 100%", Text);
            Assert.Contains("Authenticated to the leaderboard", Text);
            // Only the output from the last achievements-screen listing is searched, so the per-id
            // lines and the leaderboard screen are checked from that listing.
            var screen = Text.Substring(Text.LastIndexOf("[social] achievements screen:"));
            foreach (var id in new[] { "sniper_1", "sniper_3", "luckless_2", "luckless_5", "televiewer_1", "televiewer_3", "regular_1" })
            {
                Assert.Contains("[social]   " + id + " 100%", screen);
            }
            Assert.Contains("[social] leaderboard screen:\n[social]   YOUR_ANDROID_LEADERBOARD_ID", screen);
            // The listing lines lack the word achievement, so this counts only reports: sniper_1
            // is reported exactly twice.
            Assert.Equal(2, Count("[social] achievement sniper_1 "));

            int posts = Count("[social] score");
            // Quitting posts the score once more.
            Host.SendToAll("OnApplicationQuit");
            Assert.Equal(posts + 1, Count("[social] score"));
            Host.LoadScene(1);
            // With lastDay now today, a reload counts 1 day. A lastDay two days back sets days to
            // 0, and regular_1 is not reported again.
            Assert.Equal(1, PlayerPrefs.GetInt("days"));
            PlayerPrefs.SetString("lastDay", DateTime.Now.AddDays(-2).ToBinary().ToString());
            Host.LoadScene(1);
            Assert.Equal(0, PlayerPrefs.GetInt("days"));
            Assert.Equal(1, Count("achievement regular_1"));
            Assert.DoesNotContain("is not on screen", Text);
        }

        /// <summary>Every 5th miss an interstitial unless no ads are saved; the banner; AdsController kept once; UnityAdsManager starts with the platform's id and rewards only Finished.</summary>
        [Fact]
        public void AdsShowAtTheirTimes()
        {
            const string interstitial = "AppLovin: showing an interstitial";
            Play();
            Assert.DoesNotContain("showing the banner", Text);
            // Misses one to four show no interstitial, but the banner is up by then. The fifth
            // miss shows one interstitial and a new one is preloaded. Once no ads is saved, five
            // more misses add none.
            for (int i = 1; i <= 4; i++) Miss();
            Assert.Equal(0, Count(interstitial));
            Assert.Contains("AppLovin: showing the banner", Text);
            Miss();
            Assert.Equal(1, Count(interstitial));
            Assert.True(AppLovin.HasPreloadedInterstitial());
            SavingDataManager.Singelton.IsNoAds = true;
            for (int i = 1; i <= 5; i++) Miss();
            Assert.Equal(1, Count(interstitial));

            var controller = AdsController.instance;
            Do("click Pause", "click Home", "wait 0.1");
            // After the Home reload exactly one AdsController exists, and it is the same instance
            // as before.
            Assert.Same(controller, UnityEngine.Object.FindObjectsOfType<AdsController>().Single());
            Do("send AdsController ShowAds");
            Assert.Contains("Unity Ads: showing the default placement, result Finished", Text);

            int rewarded = 0, closed = 0;
            var unityAds = GameObject.Find("AdsCenter").GetComponent<UnityAdsManager>();
            // With the iOS id set to 2 on the iPhone platform, Init logs game 2. A Finished result
            // calls the reward callback, while Skipped and Failed each call only the close
            // callback.
            unityAds.UnityAds_iOSid = 2;
            try
            {
                Application.platform = RuntimePlatform.IPhonePlayer;
                unityAds.Init(() => rewarded++, () => closed++, null, null);
                Assert.Contains("Unity Ads: initialised game 2", Text);
                unityAds.DisplayRewardedAd();
                Assert.Equal((1, 0), (rewarded, closed));
                Advertisement.NextResult = ShowResult.Skipped;
                unityAds.DisplayRewardedAd();
                Assert.Equal((1, 1), (rewarded, closed));
                Advertisement.NextResult = ShowResult.Failed;
                unityAds.DisplayRewardedAd();
                Assert.Equal((1, 2), (rewarded, closed));
            }
            finally
            {
                Application.platform = RuntimePlatform.Android;
                // Finished is restored as the next ad result for later tests.
                Advertisement.NextResult = ShowResult.Finished;
            }
        }

        /// <summary>X wins, Replace adds PartTriggers, effect collisions, PageLoader fallback (an earlier pause not counted), material pool, the Chit.</summary>
        [Fact]
        public void DeveloperTools()
        {
            Play();
            while (!Ready) Host.Step();
            // The X key wins the level, so opened becomes 2 and passed becomes 1.
            Do("key X");
            Assert.True(SceneBuilder.Screens["MenuBackground"].activeSelf);
            Assert.Equal(2, GameCenter.OpenedLevel);
            Assert.Equal(1, SavingDataManager.Singelton.PassedLevels);

            var setter = Find<MeshColliderSetter>();
            // Before Replace, no part's first child has a PartTrigger; after the Replace menu
            // command, every part's first child has one.
            Assert.All(setter.Prefabs.SelectMany(p => p.Parts), p => Assert.Null(p.transform.GetChild(0).GetComponent<PartTrigger>()));
            Do("menu MeshColliderSetter Replace");
            Assert.All(setter.Prefabs.SelectMany(p => p.Parts), p => Assert.NotNull(p.transform.GetChild(0).GetComponent<PartTrigger>()));

            const string collision = "EffectSettings: collision raised on CollisionEffect(Clone)";
            // A shot fired with DownArrow raises the collision once. Turning the effect object off
            // and on raises it a second time.
            Do("key DownArrow", "wait 0.1");
            Assert.Equal(1, Count(collision));
            var effect = GameObject.Find("CollisionEffect(Clone)");
            effect.SetActive(false);
            effect.SetActive(true);
            Assert.Equal(2, Count(collision));

            var materials = Find<MaterialsContainer>();
            // Twenty-one requests return 21 different materials, all using the first colour
            // material's shader.
            var handed = Enumerable.Range(0, 21).Select(i => materials.GetMaterial()).ToList();
            Assert.Equal(21, handed.Distinct().Count());
            Assert.All(handed, m => Assert.Same(materials.ColorMaterials[0].Material.shader, m.shader));

            Do("click Pause", "click Home", "click Settings");
            var loader = SceneBuilder.Screens["Settings"].GetComponent<PageLoader>();
            // A pause(false) sent before LoadPage does not count. The app address opens, and the
            // web address follows only once about a second passes without a pause: it is absent at
            // 0.9 s and present at 1.1 s. For the second page a pause(true) after loading
            // suppresses the web address.
            Host.SendToAll("OnApplicationPause", false);
            loader.LoadPage("fb://page/1", "https://facebook.com/1");
            Do("wait 0.9");
            Assert.DoesNotContain("OpenURL: https://facebook.com/1", Text);
            Do("wait 0.2");
            Assert.Contains("OpenURL: fb://page/1", Text);
            Assert.Contains("OpenURL: https://facebook.com/1", Text);
            loader.LoadPage("fb://page/2", "https://facebook.com/2");
            Host.SendToAll("OnApplicationPause", true);
            Do("wait 1.2");
            Assert.Contains("OpenURL: fb://page/2", Text);
            Assert.DoesNotContain("OpenURL: https://facebook.com/2", Text);

            try
            {
                // Scene 1 is rebuilt with the true flag. Holding a tap at (50, 1900) for 0.3 s
                // changes nothing, while 0.6 s opens level 16 and sets ChitActivated. The finally
                // block clears the flag and registers the normal build again.
                Host.RegisterScene(1, () => SceneBuilder.Build(true));
                Host.LoadScene(1);
                Host.Step();
                GameCenter.OpenedLevel = 1;
                Do("tap 50 1900 0.3");
                Assert.Equal(1, GameCenter.OpenedLevel);
                Do("tap 50 1900 0.6");
                Assert.Equal(16, GameCenter.OpenedLevel);
                Assert.True(Chit.ChitActivated);
            }
            finally
            {
                Chit.ChitActivated = false;
                Host.RegisterScene(1, () => SceneBuilder.Build(false));
            }
        }

        /// <summary>The backdrop cycles its colours, the props turn at start, HeightCorrector lifts level 5.</summary>
        [Fact]
        public void LooksBackdropPropsAndHeight()
        {
            var backdrop = GameObject.Find("Backdrop").GetComponent<Renderer>();
            var colors = backdrop.GetComponent<GameScene.UI.SmoothColorChanger>().Colors;
            // Near colours[1] at 2.9 s and near colours[2] at 5.9 s, so the backdrop moves through
            // Colors in order.
            Do("wait 2.9");
            Assert.True(Near(colors[1], backdrop.material.color));
            Do("wait 3");
            Assert.True(Near(colors[2], backdrop.material.color));

            // Each prop's x and z angles must sum to zero, and at least one prop must have a
            // non-zero y turn.
            var turns = new[] { "Prop1", "Prop2" }.Select(n => GameObject.Find(n).transform.eulerAngles).ToList();
            Assert.All(turns, e => Assert.Equal(0, e.x + e.z, 3));
            Assert.Contains(turns, e => e.y != 0);

            // Three Plus clicks from level 1 start level 4, which has no lift. After a win, level
            // 5 sits 0.5 above its parent.
            Do("click Settings", "click Plus", "click Plus", "click Plus", "click Back");
            Play();
            Assert.Equal("Level4(Clone)", Target.name);
            Assert.Equal(0, Lift(), 3);
            while (!Ready) Host.Step();
            Do("key X", "wait 1", "click Next", "wait 6");
            Assert.Equal("Level5(Clone)", Target.name);
            Assert.Equal(0.5f, Lift(), 3);
        }

        private static float Lift()
        {
            // Height of the level target above its parent.
            return Target.transform.position.y - Target.transform.parent.position.y;
        }

        private static bool Near(Color a, Color b)
        {
            // Sums the red, green and blue differences and ignores alpha. The colours count as
            // near when the sum is below 0.1.
            return Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) < 0.1f;
        }
    }
}
