/*
 * Drives the game from a console. Main builds and loads the scene once through Start, then reads
 * lines until input runs out or "quit" arrives, and sends OnApplicationQuit to every object on the
 * way out. Run splits each line into a verb and its arguments and hands them to one helper per
 * verb. Most helpers act and then step the host, so a command's effects are in place before the
 * next line is read. Look reads the live scene, including objects SceneBuilder names and private
 * Weapon fields, and prints it as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GameScene.ColorsObject;
using GameScene.GameControlling;
using GameScene.ScoreManaging;
using GameScene.UI;
using GameScene.UI.AdUI;
using GameScene.UI.LevelSelection;
using GameScene.UI.SettingsMenu;
using GameScene.WeaponScripts;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The host: registers the game's scene under build index 1, loads it, and turns one typed
    /// command a line into taps, clicks, keys, native messages and frames.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The flag may appear anywhere among the arguments. With it, SceneBuilder adds the
            // Chit button.
            bool cheat = args.Contains("--cheat");
            Start(cheat);
            string line;
            while (true)
            {
                Console.Write("> ");
                line = Console.ReadLine();
                // A null line means input has ended, so a piped script of commands stops when its
                // lines run out, just as "quit" would.
                if (line == null || !Run(line)) break;
            }
            // Sent once after the loop, whichever way the loop ended.
            Host.SendToAll("OnApplicationQuit");
        }

        /// <summary>
        /// The player starts on Android with the game's scene loaded.
        /// </summary>
        public static void Start(bool cheat)
        {
            // Set before the scene is registered, loaded and stepped, so the platform already
            // reads Android from the first frame on.
            Application.platform = RuntimePlatform.Android;
            // The lambda defers SceneBuilder.Build and captures the cheat flag for it. The build
            // happens whenever the host runs the factory for index 1.
            Host.RegisterScene(1, () => SceneBuilder.Build(cheat));
            Host.LoadScene(1);
            Host.Step();
        }

        /// <summary>
        /// Runs one command; false when it is quit.
        /// </summary>
        public static bool Run(string line)
        {
            // Runs of spaces give no empty words, so "click  Next" equals "click Next". A blank
            // line has no words and does nothing.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            var rest = words.Skip(1).ToArray();
            try
            {
                switch (words[0])
                {
                    case "click": Click(rest); break;
                    // Every tap argument is parsed as a number before Tap sees it, so "tap a"
                    // fails here with FormatException and is reported below.
                    case "tap": Tap(rest.Select(Number).ToArray()); break;
                    case "key":
                        // Key names match KeyCode members ignoring case, so "key escape" works. An
                        // unknown name throws ArgumentException, which the filter below reports.
                        Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest[0], true));
                        Host.Step();
                        break;
                    // wait SECONDS hands the time to Host.Run. "wait 0.5" runs half a second.
                    case "wait": Host.Run(Number(rest[0])); break;
                    case "send": Send(rest); break;
                    case "menu": Menu(rest); break;
                    case "look": Look(); break;
                    case "quit": return false;
                    default: Console.WriteLine("Unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
            {
                // Only parse, argument, index and overflow errors are caught and printed. For
                // example, "wait" with no number indexes past rest and lands here. Any other
                // exception leaves Run and ends Main.
                Console.WriteLine("Can't read \"" + line.Trim() + "\": " + e.Message);
            }
            return true;
        }

        private static float Number(string text)
        {
            // Invariant culture makes "0.5" read the same under any system locale. "0,5" is
            // rejected with FormatException.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// click NAME [N]: presses the Nth button of that name that is on screen.
        /// </summary>
        private static void Click(string[] args)
        {
            // N counts from 1 and defaults to 1, so "click Close 2" means the second Close button
            // found.
            int index = args.Length > 1 ? int.Parse(args[1]) : 1;
            // Matching is by exact GameObject name, in the order FindObjectsOfType returns. That
            // call skips inactive objects, so buttons on hidden screens don't count.
            var buttons = Object.FindObjectsOfType<Button>().Where(b => b.gameObject.name == args[0]).ToArray();
            // With one Close on screen, "click Close 2" prints the message and returns without
            // stepping.
            if (buttons.Length < index)
            {
                Console.WriteLine(args[0] + " is not on screen");
                return;
            }
            try
            {
                buttons[index - 1].onClick.Invoke();
            }
            catch (Exception e)
            {
                // A listener reached through reflection throws its error wrapped, so the inner
                // exception is logged instead. The button name plus " click" labels it, and the
                // step below still runs.
                Host.Log(e is TargetInvocationException ? e.InnerException : e, args[0] + " click");
            }
            Host.Step();
        }

        /// <summary>
        /// tap [X Y] [SECONDS]: a touch held for the seconds given, the middle of the screen by default.
        /// </summary>
        private static void Tap(float[] args)
        {
            // Coordinates are used only when at least two numbers are given. Otherwise the tap
            // goes to the screen centre, e.g. (540, 960) on a 1080 by 1920 screen.
            var point = args.Length >= 2 ? new Vector3(args[0], args[1]) : new Vector3(Screen.width / 2f, Screen.height / 2f);
            // An odd count means the last number is the hold time. "tap 2" holds the centre for 2
            // s, "tap 100 200" taps (100, 200) with no hold, and "tap 100 200 1.5" holds it 1.5 s.
            // A fourth number is ignored.
            float seconds = args.Length % 2 == 1 ? args[args.Length - 1] : 0;
            // The press and the release each get their own step, so even a tap with no hold spans
            // one step between them.
            Input.PressMouse(point);
            Host.Step();
            if (seconds > 0) Host.Run(seconds);
            Input.ReleaseMouse();
            Host.Step();
        }

        private static void Send(string[] args)
        {
            // GameObject.Find only returns active objects, so a message can't reach a hidden
            // screen.
            var target = GameObject.Find(args[0]);
            if (target == null)
            {
                Console.WriteLine("No object " + args[0]);
                return;
            }
            // The optional third word goes to the receiver as a string, and later words are
            // dropped. A missing method name throws IndexOutOfRangeException, which Run reports.
            target.SendMessage(args[1], args.Length > 2 ? args[2] : null);
            Host.Step();
        }

        /// <summary>
        /// menu OBJECT ITEM: runs a component's context-menu item, as the editor does.
        /// </summary>
        private static void Menu(string[] args)
        {
            var target = GameObject.Find(args[0]);
            // Scans every public method of every component on the object. It takes the first whose
            // ContextMenu item equals the second word exactly, in component order. Because words
            // split on spaces, an item is matched by a single word.
            var item = target?.GetComponents<Component>().SelectMany(c => c.GetType().GetMethods().Select(m => (c, m)))
                .FirstOrDefault(x => x.m.GetCustomAttributes<ContextMenu>().Any(a => a.menuItem == args[1]));
            // A missing object leaves item null, and no match gives the default pair with a null
            // method. Both cases end here.
            if (item?.m == null)
            {
                Console.WriteLine("No menu item " + string.Join(" ", args));
                return;
            }
            try
            {
                // Called with no arguments. Unlike the other actions, no step follows it.
                item.Value.m.Invoke(item.Value.c, null);
                Console.WriteLine("Ran " + args[1] + " on " + args[0]);
            }
            catch (TargetInvocationException e)
            {
                // Errors thrown inside the menu method are logged under its component type and
                // method name.
                Host.Log(e.InnerException, item.Value.c.GetType().Name + "." + item.Value.m.Name);
            }
        }

        /// <summary>
        /// The screen as text.
        /// </summary>
        public static void Look()
        {
            // The Unity bool conversion drops destroyed screens. activeInHierarchy also hides a
            // screen whose parent is inactive.
            Console.WriteLine("Screens: " + string.Join(", ", SceneBuilder.Screens.Where(s => s.Value && s.Value.activeInHierarchy).Select(s => s.Key)));
            // ShownNumber reads the 3D level number's digits as they are displayed, which may
            // differ from the GameCenter values printed beside it.
            Console.WriteLine("Level: current " + GameCenter.CurrentLevel + ", opened " + GameCenter.OpenedLevel + ", number shown " + ShownNumber());
            var score = Object.FindObjectOfType<ScoreCenter>();
            // The text is printed even when the Text component is disabled, and is then marked
            // hidden.
            if (score != null) Console.WriteLine("Total score: " + score.TotalScoreDisplay.text + (score.TotalScoreDisplay.enabled ? "" : " (hidden)"));

            var target = Object.FindObjectOfType<ColoringManager>()?.ColoringObject;
            if (target != null && target.gameObject.activeInHierarchy)
            {
                // Rotation is rounded to whole degrees. Each part prints its name, colour and
                // state.
                Console.WriteLine("Object: " + target.name + " at " + target.transform.eulerAngles.y.ToString("0") + " degrees, parts: "
                    + string.Join(", ", target.Parts.Select(p => p.name + " " + p.Color + " " + p.State)));
            }
            if (target != null && target.gameObject.activeInHierarchy && target.transform.parent != null)
            {
                // The object's height is measured against its parent, the platform. It prints with
                // up to two decimals, so 1.5 gives "1.5" and 1.0 gives "1".
                Console.WriteLine("Height over the platform: " + (target.transform.position.y - target.transform.parent.position.y).ToString("0.##", CultureInfo.InvariantCulture));
            }
            var weapon = Object.FindObjectOfType<Weapon>();
            if (weapon != null)
            {
                RaycastHit hit;
                // The ray starts at the gun's check point and runs along negative z. Only a first
                // hit carrying ColoringPart counts; any other collider reads as nothing.
                var front = Physics.Raycast(new Ray(weapon.CheckTargetPosition.position, Vector3.back), out hit) ? hit.collider.GetComponent<ColoringPart>() : null;
                Console.WriteLine("In front of the gun: " + (front == null ? "nothing" : front.name + " " + front.Color + " " + front.State));
                // Both values are private Weapon fields read by name through Field. Renaming
                // either field breaks this line.
                var bullet = Field<Bullet>(weapon, "_bullet");
                bool ready = Field<bool>(weapon, "_readyForShoot");
                Console.WriteLine("Bullet: " + (bullet == null ? "none" : bullet.Color + (ready ? ", ready" : ", loading")));
            }
            var alleviate = SceneBuilder.Screens["AlleviateMenu"];
            // Prints the name of the sprite on the offer's Display image, which is one of the
            // Picture names SceneBuilder gives the AlleviationTexts.
            if (alleviate.activeInHierarchy) Console.WriteLine("Offer: " + alleviate.GetComponent<AlleviateMenu>().Display.sprite.name);
            var settings = Object.FindObjectOfType<SettingsLevelDisplay>();
            if (settings != null) Console.WriteLine("Settings: " + settings.DisplayLevel.text + ", music " + Object.FindObjectOfType<GameScene.UI.MusicButton>().GetComponent<Image>().sprite.name
                + ", sound " + Object.FindObjectOfType<GameScene.UI.SoundButton>().GetComponent<Image>().sprite.name);
            var icons = Object.FindObjectsOfType<LevelIcon>();
            if (icons.Length > 0) Console.WriteLine("Levels: " + string.Join(" ", icons.Select(IconText)));
            // SceneBuilder creates ScreenShotDisplay with its renderer off. The screenshot section
            // prints only once that renderer is enabled and textured.
            var shot = GameObject.Find("ScreenShotDisplay").GetComponent<Renderer>();
            if (shot.enabled && shot.material.mainTexture != null)
            {
                var texture = shot.material.mainTexture;
                Console.WriteLine("Screenshot: " + texture.width + "x" + texture.height + ", scale " + shot.material.GetTextureScale("_MainTex")
                    + ", offset " + shot.material.GetTextureOffset("_MainTex") + ", label " + GameObject.Find("ScreenShotLabel").GetComponent<Renderer>().material.mainTexture.name
                    + ", level " + Digits(GameObject.Find("LevelNumber2D").transform, t => t.GetComponent<Renderer>().material.mainTexture.name.Replace("Number", "")));
            }
            var backdrop = Object.FindObjectOfType<SmoothColorChanger>();
            // Only the first colour target is printed. SceneBuilder gives the backdrop exactly
            // one.
            if (backdrop != null && backdrop.gameObject.activeInHierarchy) Console.WriteLine("Backdrop: " + backdrop.ColorTargets[0].material.color);
            Console.WriteLine("Props turned: " + string.Join(", ", Object.FindObjectsOfType<RandomRotateOnStart>().Select(p => p.name + " " + p.transform.eulerAngles.y.ToString("0") + " degrees")));
            Console.WriteLine("Time scale: " + Time.timeScale);
        }

        private static string ShownNumber()
        {
            var display = GameObject.Find("LevelNumber");
            // Character 5 is the one right after "Digit", so "Digit3" or "Digit3(Clone)" gives
            // "3". Returns an empty string when no LevelNumber object is active.
            return display == null ? "" : Digits(display.transform, t => t.name.Substring(5, 1));
        }

        /// <summary>
        /// The digit objects under a number display, read left to right.
        /// </summary>
        private static string Digits(Transform display, Func<Transform, string> digit)
        {
            // GetComponentsInChildren includes the display itself, but the name filter drops it.
            // Sorting by world x gives left-to-right order, so digits at x 0.5 and 1.0 read "12"
            // when those are a 1 and a 2.
            return string.Concat(display.GetComponentsInChildren<Transform>()
                .Where(t => t.name.StartsWith("Digit") && t.gameObject.activeInHierarchy)
                .OrderBy(t => t.position.x).Select(digit));
        }

        private static string IconText(LevelIcon icon)
        {
            // The icon number is followed by flags. "L" means the sprite is named Close, "*" means
            // the animator is enabled, and "@" means the icon sits under the object named Rim.
            // Icon 5 with the Close sprite and a running animator prints "5L*".
            return icon.Number + (icon.Image.sprite != null && icon.Image.sprite.name == "Close" ? "L" : "")
                + (icon.Animator.enabled ? "*" : "") + (icon.transform.parent.name == "Rim" ? "@" : "");
        }

        private static T Field<T>(object owner, string name)
        {
            // Looks up a non-public instance field on the owner's runtime type and casts its
            // value. The cast unboxes value types such as the bool read by Look.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
