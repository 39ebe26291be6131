/*
 * Assembles the whole game scene in code, in a fixed order. Colour data and the coroutine runner
 * come first, then an inactive holder for prefabs, then the camera, audio and world, the pools and
 * the gun, the logic objects and the UI. The cross-references, achievements and extra effects come
 * last. Two statics are shared: Screens, filled as screens are made and read by Program.Look, and
 * _prefabs, which every prefab helper parents to. Several steps find earlier objects by name or
 * read fields set earlier, so moving a step ahead of what it needs leaves a reference empty or
 * fails.
 */
using System.Collections.Generic;
using AdsManaging;
using GameScene;
using GameScene.AudioManaging;
using GameScene.ColorsObject;
using GameScene.ColorsObject.Delivery;
using GameScene.ColorsObject.Rotation;
using GameScene.ColorsObject.SideMoving;
using GameScene.Environment;
using GameScene.GameControlling;
using GameScene.HelpingScripts;
using GameScene.HelpOptimization;
using GameScene.Pools;
using GameScene.ScoreManaging;
using GameScene.Socials;
using GameScene.Socials.ScreenshotScripts;
using GameScene.UI;
using GameScene.UI.AdUI;
using GameScene.UI.IntermedaiteMenu;
using GameScene.UI.LevelSelection;
using GameScene.UI.PauseMenu;
using GameScene.UI.ScoreDisplaying;
using GameScene.UI.SettingsMenu;
using GameScene.UI.StartMenu;
using GameScene.WeaponScripts;
using HelpScripts;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the game's scene in code, as the scene file and its prefabs would hold it: every
    /// component wired and its fields set as the inspector sets them. Prefabs sit under an inactive
    /// holder, so they never wake and are never found.
    /// </summary>
    public static class SceneBuilder
    {
        /// <summary>
        /// Levels 1 through this count each get one object prefab, added to the pool in level
        /// order. Across 16 levels, every rotation, speed and side-moving case in LevelPrefab is
        /// used.
        /// </summary>
        public const int LevelCount = 16;

        /// <summary>
        /// The UI screens that "look" reports, by name.
        /// </summary>
        public static readonly Dictionary<string, GameObject> Screens = new Dictionary<string, GameObject>();

        /// <summary>
        /// Entry i is the paint for GameColor i, so the enum needs at least this many values. The
        /// length also caps how many differently coloured parts a level can have.
        /// </summary>
        private static readonly Color[] PaintColors = { new Color(0.9f, 0.1f, 0.1f), new Color(0.1f, 0.8f, 0.2f), new Color(0.1f, 0.3f, 0.9f), new Color(0.95f, 0.85f, 0.1f) };

        /// <summary>
        /// Parent of every prefab made here. Build sets it before the first Prefab or
        /// ParticlePrefab call; while it is null, those helpers would put objects at the scene
        /// root.
        /// </summary>
        private static Transform _prefabs;

        public static void Build(bool cheat)
        {
            // Cleared so that entries from an earlier build don't outlive their objects.
            Screens.Clear();
            // Script execution order: colours, coroutines and pools wake before GameCenter.
            var colors = Make("Colors");
            var colorsContainer = colors.AddComponent<ColorsContainer>();
            colorsContainer.Colors = new List<ColorInfo>();
            var materials = colors.AddComponent<MaterialsContainer>();
            materials.ColorMaterials = new GameColorMaterial[PaintColors.Length];
            for (int i = 0; i < PaintColors.Length; i++)
            {
                // Emission is the paint scaled by 0.6, so red (0.9, 0.1, 0.1) glows at (0.54,
                // 0.06, 0.06).
                colorsContainer.Colors.Add(new ColorInfo { GameColor = (GameColor)i, MainColor = PaintColors[i], Emission = PaintColors[i] * 0.6f });
                // Each material is named after its GameColor member, so the name shows which paint
                // it carries.
                materials.ColorMaterials[i] = new GameColorMaterial { GameColor = (GameColor)i, Material = Mat(((GameColor)i).ToString(), PaintColors[i]) };
            }
            Make("CoroutineSimulator").AddComponent<CoroutineSimulator>();

            // Created before any prefab so that every later Prefab call has a parent.
            var holder = Make("Prefabs");
            holder.SetActive(false);
            _prefabs = holder.transform;

            // Camera, sound and the world.
            var cameraObject = Make("Main Camera", null, new Vector3(0, 3, 13));
            cameraObject.tag = "MainCamera";
            cameraObject.transform.rotation = Quaternion.Euler(10, 180, 0);
            var camera = cameraObject.AddComponent<Camera>();
            camera.backgroundColor = new Color(0.35f, 0.55f, 0.75f);
            var listener = cameraObject.AddComponent<AudioListener>();
            // Animate creates the clips with these names and lengths. ButtonPlay gets this
            // animator in BuildUi.
            Animate(cameraObject, ("Big", 0.4f), ("Small", 0.2f), ("Start", 1f));
            cameraObject.AddComponent<CameraShake>();

            var audioObject = Make("AudioCenter");
            var audio = audioObject.AddComponent<AudioCenter>();
            // Lengths are in seconds and Clip turns them into sample counts. The Background clip
            // runs a full minute.
            audio.HitPart = Clip("HitPart", 0.3f);
            audio.Lose = Clip("Lose", 1f);
            audio.Win = Clip("Win", 2f);
            audio.StartPlayGame = Clip("StartPlayGame", 1f);
            audio.Background = Clip("Background", 60f);
            audio.DronSound = Clip("DronSound", 2f);
            audio.ShootSound = Clip("ShootSound", 0.2f);
            audio.OpenDoorsSound = Clip("OpenDoorsSound", 1f);

            // Built first because the platform pool here and ColoringManager below both take this
            // same DeliveryCenter.
            var delivery = BuildDelivery();
            var platformPool = Make("PlatformPool").AddComponent<PlatformPool>();
            platformPool.PlatformPrefab = PlatformPrefab();
            platformPool.DeliveryCenter = delivery;

            var objectPool = Make("ColoringObjectPool").AddComponent<ColoringObjectPool>();
            objectPool.ColoringObjects = new List<ColoringObject>();
            // The pool index is the level minus one, so ColoringObjects[0] is Level1.
            for (int level = 1; level <= LevelCount; level++) objectPool.ColoringObjects.Add(LevelPrefab(level));

            var weapon = BuildWeapon();
            var playerControl = Make("Player").AddComponent<PlayerControl>();
            playerControl.Weapon = weapon;
            // The shoot point at z 3 lies between the gun at z 7 and the delivery point at the
            // origin.
            var shootPoint = Make("ShootPoint", null, new Vector3(0, 1, 3)).AddComponent<ShootPoint>();

            var floor = Make("Floor", null, new Vector3(0, -0.5f, 0));
            Animate(floor, ("Rotate", 1f));
            var podium = Make("Podium", null, new Vector3(0, -0.4f, 0));
            var backlight = podium.AddComponent<PodiumBacklight>();
            // The podium's own MeshRenderer is the backlight's single renderer.
            backlight._renderer = new Renderer[] { podium.AddComponent<MeshRenderer>() };
            backlight.DefaultColor = new Color(0.2f, 0.2f, 0.2f);
            backlight.ChangeSpeed = 3;

            var levelNumber = Make("LevelNumber", null, new Vector3(0, 4, 0));
            Animate(levelNumber, ("Show", 1f));
            // NumberStand starts inactive, so Digits-style searches under LevelNumber skip it
            // until something activates it.
            Make("NumberStand", levelNumber.transform).SetActive(false);
            var levelDisplay = levelNumber.AddComponent<LevelNumberDisplay>();
            levelDisplay.PointForNumber = Make("PointForNumber", levelNumber.transform).transform;
            levelDisplay.Numbers3D = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                // Digit prefabs are indexed by their digit and named DigitN. Program.ShownNumber
                // reads the digit back from the character after "Digit".
                levelDisplay.Numbers3D[i] = Prefab("Digit" + i);
                // Each digit gets a renderer for the level display to show.
                levelDisplay.Numbers3D[i].AddComponent<MeshRenderer>();
            }

            // The game's logic.
            var gameObject = Make("GameCenter");
            var gameCenter = gameObject.AddComponent<GameCenter>();
            var coloringManager = gameObject.AddComponent<ColoringManager>();
            var alleviationChecker = gameObject.AddComponent<AlleviationChecker>();
            var scoreCenter = gameObject.AddComponent<ScoreCenter>();
            var adsCenter = Make("AdsCenter").AddComponent<AdsCenter>();
            // The ads manager lives on the AdsCenter's own object, and AdsCenter keeps a direct
            // reference to it.
            adsCenter.UnityAdsManager = adsCenter.gameObject.AddComponent<UnityAdsManager>();
            adsCenter.GameCenter = gameCenter;
            Make("AdsController").AddComponent<AdsController>();
            var callbacks = Make("AlleviationMenuCallbacks").AddComponent<AlleviationMenuCallbacks>();
            var leaderBoard = Make("LeaderBoardUI").AddComponent<LeaderBoardUI>();
            leaderBoard.ScoreCenter = scoreCenter;
            Make("SocialManager").AddComponent<SocialManager>();

            // BuildUi must run before the wiring below. It creates the AlleviateMenu and
            // LevelsMenu screens, the intermediate menu and the tutorial that these fields take.
            // It also finds Floor, Main Camera and LeaderBoardUI by name, and all three exist by
            // this point.
            var ui = BuildUi(gameCenter, scoreCenter, coloringManager, alleviationChecker, adsCenter, cheat);

            gameCenter.ColoringManager = coloringManager;
            gameCenter.PlayerControl = playerControl;
            gameCenter.LevelDisplay = levelDisplay;
            gameCenter.IntemediateMenu = ui.IntermediateMenu;
            gameCenter.PodiumBacklight = backlight;
            gameCenter.AlleviationChecker = alleviationChecker;
            gameCenter.ShootPoint = shootPoint;
            gameCenter.TutorialCenter = ui.Tutorial;
            gameCenter.ScoreCenter = scoreCenter;
            gameCenter.LoaderBoardUI = leaderBoard;
            coloringManager.DeliveryCenter = delivery;
            coloringManager.AlleviationChecker = alleviationChecker;
            // The checker and the callbacks both hold the same AlleviateMenu screen registered by
            // BuildUi.
            alleviationChecker.AlleviationMenu = Screens["AlleviateMenu"];
            alleviationChecker.ColoringManager = coloringManager;
            callbacks.AlleviateMenu = Screens["AlleviateMenu"];
            callbacks.AdsCenter = adsCenter;
            callbacks.GameCenter = gameCenter;
            callbacks.AlleviationChecker = alleviationChecker;
            callbacks.AudioListener = listener;

            // Three sources are used. The first is the AudioCenter object's own. The second
            // belongs to the Screenshot button, index 1 of the intermediate menu's buttons, which
            // got an AudioSource in BuildUi. The third is the LevelsMenu click source. Reordering
            // those buttons changes the second entry.
            audio.SoundsEffects = new[] { audioObject.GetComponent<AudioSource>(), ui.IntermediateMenu.Buttons[1].GetComponent<AudioSource>(), Screens["LevelsMenu"].GetComponent<AudioSource>() };
            // These come last. BuildTools finds the EffectMaker that BuildUi made, and it copies
            // the object pool, which is filled by now.
            BuildAchievements(gameCenter, adsCenter);
            BuildTools(cheat, objectPool);
        }

        /// <summary>
        /// Lays the delivery column out on the y axis. The platform starts at y -4, below the gates
        /// at -0.5, is delivered at 0 and flies away to 12, while the drone waits at 8.
        /// </summary>
        private static DeliveryCenter BuildDelivery()
        {
            var root = Make("DeliveryCenter");
            var delivery = root.AddComponent<DeliveryCenter>();
            var gates = Make("Gates", root.transform, new Vector3(0, -0.5f, 0));
            Animate(gates, ("Open", 1f), ("Close", 1f));
            delivery.Gates = gates.AddComponent<Gates>();
            delivery.Gates.OpenDoorDelay = 0.2f;
            delivery.Gates.SplashEffect = ParticlePrefab("Splash").gameObject;
            delivery.Gates.SplashPosition = Make("SplashPosition", gates.transform, new Vector3(0, 0.5f, 0)).transform;
            delivery.StartPlatformPosit = Make("StartPlatformPoint", root.transform, new Vector3(0, -4, 0)).transform;
            delivery.DeliveryPoint = Make("DeliveryPoint", root.transform).transform;
            delivery.FlyAwayPoint = Make("FlyAwayPoint", root.transform, new Vector3(0, 12, 0)).transform;
            delivery.HelpPoints = Make("HelpPoints", root.transform, new Vector3(0, 1, 2)).transform;

            var drone = Make("Dron", root.transform, new Vector3(0, 8, 0));
            Make("Hook", drone.transform);
            // TakePlatform fires 0.6 s into the 2 s Remove clip. That clip is the first and only
            // one on the drone's animator, hence index 0.
            var removeClip = Animate(drone, ("Remove", 2f)).runtimeAnimatorController.animationClips[0];
            removeClip.events = new[] { new AnimationEvent { time = 0.6f, functionName = "TakePlatform" } };
            delivery.Dron = drone.AddComponent<PlatformRemover>();
            return delivery;
        }

        private static DeliveryPlatform PlatformPrefab()
        {
            // The platform prefab sits under the inactive holder. The pool gets its
            // DeliveryPlatform component.
            var root = Prefab("Platform");
            var platform = root.AddComponent<DeliveryPlatform>();
            platform.PlatformMover = root.AddComponent<PlatformMover>();
            root.AddComponent<MeshRenderer>();
            var scaler = Make("Scaler", root.transform);
            // The Scaler child's animator, with its Scale and Reset clips, is stored on the
            // platform.
            platform.Scaler = Animate(scaler, ("Scale", 0.3f), ("Reset", 0.1f));
            return platform;
        }

        /// <summary>
        /// A level's object: 2 to 4 parts of different colours around the turning axis, in front
        /// of the gun at angle 0. The levels go through every turning and speed kind.
        /// </summary>
        private static ColoringObject LevelPrefab(int level)
        {
            var root = Prefab("Level" + level);
            var coloring = root.AddComponent<ColoringObject>();
            // The part count cycles 2, 3, 4: level 1 has 2, level 3 has 4, and level 4 has 2
            // again.
            int partCount = 2 + (level - 1) % 3;
            coloring.Parts = new ColoringPart[partCount];
            // One material per level, shared by all of that level's parts and carrying a small
            // named texture.
            var partMaterial = Mat("Part", new Color(0.85f, 0.85f, 0.85f));
            partMaterial.mainTexture = new Texture2D(4, 4) { name = "PartTexture" };
            for (int i = 0; i < partCount; i++)
            {
                // Parts are spaced evenly around the circle, so 3 parts sit at 0, 120 and 240
                // degrees.
                float angle = i * 360f / partCount;
                // The local position is one unit forward, turned about y, plus one up. Angle 0
                // gives (0, 1, 1) and angle 90 gives (1, 1, 0).
                var partObject = Make("Part" + (i + 1), root.transform, Quaternion.Euler(0, angle, 0) * Vector3.forward + Vector3.up);
                partObject.AddComponent<MeshRenderer>().sharedMaterial = partMaterial;
                partObject.AddComponent<ColorChanger>();
                partObject.AddComponent<EmissionChanger>();
                var part = partObject.AddComponent<ColoringPart>();
                // Colours run consecutively mod 4 from the level number, so level 3 with 4 parts
                // gets colours 3, 0, 1, 2. The part count never exceeds the palette size, so no
                // two parts of a level share a colour.
                part.Color = (GameColor)((i + level) % PaintColors.Length);
                part.ExplosionPrefab = ParticlePrefab("HitBurst");
                // This 0.8 sphere is what Look's raycast from the gun meets.
                partObject.AddComponent<SphereCollider>().radius = 0.8f;
                partObject.AddComponent<PartTrigger>();
                Particles("HitParticles", partObject.transform);
                coloring.Parts[i] = part;
            }
            // The explosion point sits at the same height as the parts' centres.
            coloring.ExplotionPosition = Make("ExplosionPoint", root.transform, Vector3.up).transform;
            coloring.ExplotionPrefabs = new[] { ParticlePrefab("ObjectBurst") };
            coloring.WinMaterial = Mat("Win", Color.white);
            root.AddComponent<WidthInfo>().Width = 1.5f;

            var rotation = root.AddComponent<RotationController>();
            coloring.RotationController = rotation;
            // The turning type flips every three levels: 1-3 unilateral, 4-6 bilateral, 7-9
            // unilateral, and so on. Stability cycles 0, 1, 2 with each level, so levels 1-6 cover
            // all six pairings.
            rotation.RotationType = (level - 1) / 3 % 2 == 0 ? RotationType.Unilateral : RotationType.Bilateral;
            rotation.SpeedStability = (SpeedStability)((level - 1) % 3);
            // Odd levels start clockwise and even levels counterclockwise.
            rotation.StartDirection = level % 2 == 0 ? RotationDirection.Counterclockwise : RotationDirection.Clockwise;
            // Speeds grow with the level and keep min < start < max at every level. Level 1 gives
            // min 18, start 25, max 48; level 16 gives 63, 100, 168.
            rotation.StartSpeed = 20 + 5 * level;
            rotation.MinSpeed = 15 + 3 * level;
            rotation.MaxSpeed = 40 + 8 * level;
            rotation.Acceleration = 20;
            rotation.ChangeDirectionInterval = 4;
            rotation.ChangeSpeedInterval = 3;

            // Side moving applies on levels 4, 8, 12 and 16, Vertical on 8 and 16 and Horisonral
            // on 4 and 12. Height correction applies on levels 5, 10 and 15, and the big tag on 6
            // and 12.
            if (level % 4 == 0) root.AddComponent<SideMovingInfo>().MoveAxis = level % 8 == 0 ? MoveAxis.Vertical : MoveAxis.Horisonral;
            if (level % 5 == 0) root.AddComponent<HeightCorrector>().AddHeight = 0.5f;
            if (level % 6 == 0) root.AddComponent<BigObjectTag>();
            return coloring;
        }

        private static Weapon BuildWeapon()
        {
            // The gun sits at (0, 1, 7) without rotation, and its points below are local.
            // CheckPoint is therefore at world (0, 1, 4), InteractPoint at z 1.5 and HidePoint at
            // z -7, past the objects.
            var root = Make("Weapon", null, new Vector3(0, 1, 7));
            Animate(root, ("Shoot", 0.3f));
            var weapon = root.AddComponent<Weapon>();
            weapon.RechargingSpeed = 10;
            weapon.ShootSoundDelay = 0.05f;
            weapon.SpawnPosition = Make("SpawnPoint", root.transform, new Vector3(0, 0.5f, 2)).transform;
            weapon.ShootPosition = Make("ShootPoint", root.transform).transform;
            // Look casts from here along negative z. With an object root at the origin, the
            // angle-0 part at (0, 1, 1) is met at z 1.8 on its 0.8 sphere.
            weapon.CheckTargetPosition = Make("CheckPoint", root.transform, new Vector3(0, 0, -3)).transform;
            weapon.InteractPoint = Make("InteractPoint", root.transform, new Vector3(0, 0, -5.5f)).transform;
            weapon.HidePoint = Make("HidePoint", root.transform, new Vector3(0, 0, -14)).transform;

            // The bullet prefab lives under the inactive holder. Only the weapon holds it.
            var bulletObject = Prefab("Bullet");
            var bullet = bulletObject.AddComponent<Bullet>();
            bullet.Speed = 30;
            bullet.MeshRenderer = bulletObject.AddComponent<MeshRenderer>();
            // The burst prefab carries its own Sparks child system.
            var burst = ParticlePrefab("BulletBurst");
            Particles("Sparks", burst.transform);
            bullet.ExplosionPrefabs = new[] { burst };
            bullet.ExplosionPosition = Make("ExplosionPoint", bulletObject.transform).transform;
            bullet.TrailParticles = new[] { Particles("TrailParticles", bulletObject.transform) };
            // Set after the array is built, so it touches the same system the bullet holds.
            bullet.TrailParticles[0].startLifetime = 0.5f;
            var trail = Make("Trail", bulletObject.transform);
            trail.AddComponent<TrailRenderer>();
            bullet.Trail = trail.transform;
            // The ice flash is a separate prefab with its own trail, referenced by the bullet.
            bullet.IceFlashPrefab = Prefab("IceFlash");
            bullet.IceFlashPrefab.AddComponent<TrailRenderer>();
            weapon.BulletPrefab = bullet;
            return weapon;
        }

        /// <summary>
        /// Carries back the two UI objects that Build needs for GameCenter's fields.
        /// </summary>
        private class UiParts
        {
            public IntermediateMenu IntermediateMenu;
            public TutorialCenter Tutorial;
        }

        /// <summary>
        /// Builds the canvas and every screen in one 1080 by 1920 space, and only StartMenu starts
        /// shown. Buttons get their handlers through Click, and objects are cross-referenced as
        /// soon as both sides exist.
        /// </summary>
        private static UiParts BuildUi(GameCenter gameCenter, ScoreCenter scoreCenter, ColoringManager coloringManager,
            AlleviationChecker alleviationChecker, AdsCenter adsCenter, bool cheat)
        {
            // Ui places objects by world position, so these coordinates are canvas pixels with
            // (540, 960) at the centre.
            var canvasObject = Ui("Canvas", null, new Vector2(540, 960), new Vector2(1080, 1920));
            var canvas = canvasObject.AddComponent<Canvas>();
            var root = canvasObject.transform;

            var startMenu = Screen("StartMenu", root, true);
            var gameUi = Screen("GameUI", root, false);
            var levelsMenu = Screen("LevelsMenu", root, false);
            var settings = Screen("Settings", root, false);
            var howToPlay = Screen("HowToPlay", root, false);
            var pauseMenu = Screen("PauseMenu", root, false);
            var preview = Screen("ScreenShotPreview", root, false);
            var alleviate = Screen("AlleviateMenu", root, false);
            var title = Ui("MenuTitle", root, new Vector2(540, 1600), new Vector2(800, 300));
            // The title's Open animator is handed to ButtonPlay below.
            var menuAnimator = Animate(title, ("Open", 0.5f));

            // Game UI: pause and the total score.
            var pause = Ui("Pause", gameUi.transform, new Vector2(1000, 1840), new Vector2(100, 100));
            var buttonPause = pause.AddComponent<ButtonPause>();
            // A Button is added on the fly and its persistent click calls ButtonPause.OnClick.
            Click(pause, buttonPause, "OnClick");
            buttonPause.PauseMenu = pauseMenu;
            var scoreText = Ui("TotalScore", gameUi.transform, new Vector2(100, 1850), new Vector2(200, 80)).AddComponent<Text>();
            var fontSize = scoreText.gameObject.AddComponent<FontSizeCorrector>();
            fontSize.Text = scoreText;
            scoreCenter.TotalScoreDisplay = scoreText;
            scoreCenter.Canvas = canvas;
            scoreCenter.MaxHeightScoreStart = 3;
            // A flying score prefab kept under the holder, with plus and minus sign sprites.
            scoreCenter.ScoreDisplay = FlyingScorePrefab();

            // The menu between levels.
            var intermediate = Ui("IntermediateMenu", root, new Vector2(540, 960), new Vector2(1080, 1920));
            var menu = intermediate.AddComponent<IntermediateMenu>();
            // The background is a registered screen under the intermediate menu, starting hidden.
            var background = Screen("MenuBackground", intermediate.transform, false);
            menu.BackGround = background;
            // The pause button and the intermediate menu share this same background object.
            buttonPause.MenuBtwLevels = background;
            // MenuButton stacks buttons by child count: Next at y 1100, Screenshot at 900, Share
            // at 700.
            var next = MenuButton("Next", background.transform);
            Click(next, next.AddComponent<ButtonNext>(), "OnClick");
            var shot = MenuButton("Screenshot", background.transform);
            shot.AddComponent<AudioSource>();
            var takeShot = shot.AddComponent<TakeScreenShotButton>();
            Click(shot, takeShot, "OnClick");
            var share = MenuButton("Share", background.transform);
            share.AddComponent<NativeShare>();
            var shareButton = share.AddComponent<ShareScreenShotButton>();
            Click(share, shareButton, "OnClick");
            // The order matters: Build takes the AudioSource of Buttons[1], the Screenshot button.
            menu.Buttons = new[] { next.GetComponent<Button>(), shot.GetComponent<Button>(), share.GetComponent<Button>() };

            // The screenshot preview: the picture, its rim, the label and the passed level's number.
            var display = WorldRenderer("ScreenShotDisplay", new Vector3(0, 3, 9));
            var rim = WorldRenderer("ScreenShotRim", new Vector3(0, 3, 9.1f));
            var labelObject = Make("ScreenShotLabel", null, new Vector3(0, 5, 9));
            var label = labelObject.AddComponent<ColoritoLabel>();
            label.Renderer = labelObject.AddComponent<MeshRenderer>();
            label.Renderer.enabled = false;
            label.Labels = new[] { new Texture2D(4, 4) { name = "Label1" }, new Texture2D(4, 4) { name = "Label2" }, new Texture2D(4, 4) { name = "Label3" } };
            var numberObject = Make("LevelNumber2D", null, new Vector3(0, 1.5f, 9));
            var number2D = numberObject.AddComponent<LevelNumberDisplay2D>();
            number2D.LevelText = Make("LevelText", numberObject.transform);
            number2D.LevelText.SetActive(false);
            number2D.NumberPosition = Make("NumberPosition", numberObject.transform, new Vector3(0.5f, 0, 0)).transform;
            number2D.NumberPrefab = Prefab("Digit2D");
            number2D.NumberPrefab.AddComponent<MeshRenderer>();
            number2D.NumberSpace = 0.5f;
            number2D.Numbers = new Texture[10];
            // The textures are named NumberN, so Look can strip the prefix back to the digit.
            for (int i = 0; i < 10; i++) number2D.Numbers[i] = new Texture2D(4, 4) { name = "Number" + i };
            var shotCameraObject = Make("ScreenShotCamera", null, new Vector3(0, 3, 13));
            shotCameraObject.transform.rotation = Quaternion.Euler(10, 180, 0);
            var shotCamera = shotCameraObject.AddComponent<ScreenShotCamera>();
            shotCamera.Camera = shotCameraObject.GetComponent<Camera>();
            shotCamera.Camera.backgroundColor = new Color(0.35f, 0.55f, 0.75f);

            takeShot.ScreenShotDisplay = display;
            takeShot.Rim = rim;
            takeShot.LableColorito = label.Renderer;
            takeShot.PauseButton = pause;
            // The cast holds because Ui gave the preview a RectTransform.
            takeShot.ScreenShotRegion = (RectTransform)preview.transform;
            takeShot.NeedActivate = new GameObject[0];
            takeShot.NeedDisActivate = new GameObject[0];
            takeShot.IntermediateMenu = menu;
            takeShot.ColoringManager = coloringManager;
            takeShot.ScoreCenter = scoreCenter;
            shareButton.ScreenShotDisplay = display;
            shareButton.ScoreCenter = scoreCenter;
            var closeShot = Ui("Close", preview.transform, new Vector2(540, 200), new Vector2(200, 100)).AddComponent<CloseScreenShotButton>();
            Click(closeShot.gameObject, closeShot, "OnClick");
            // Closing the preview brings the pause button back and hides the preview.
            closeShot.NeedActivate = new[] { pause };
            closeShot.NeedDisActivate = new[] { preview };
            closeShot.IntermediateMenu = menu;
            closeShot.ScreenShotDisplay = display;
            closeShot.Rim = rim;
            closeShot.ColoritoLabel = label;
            closeShot.NumberDisplay = number2D;
            closeShot.ScoreCenter = scoreCenter;

            // Pause.
            pauseMenu.AddComponent<PauseMenu>();
            // Resume shows the pause button again and hides the pause menu.
            SwitchButton("Resume", pauseMenu.transform, new[] { pause }, new[] { pauseMenu });
            var home = Ui("Home", pauseMenu.transform, new Vector2(540, 800), new Vector2(300, 100));
            Click(home, home.AddComponent<ButtonHome>(), "OnClick");

            // The start menu.
            var play = StartButton("Play", startMenu.transform);
            var buttonPlay = play.AddComponent<ButtonPlay>();
            buttonPlay.StartMenu = startMenu;
            buttonPlay.GameUi = gameUi;
            buttonPlay.LevelsMenu = levelsMenu;
            buttonPlay.GameCenter = gameCenter;
            buttonPlay.UiMenuAnim = menuAnimator;
            var tutorialObject = Make("Tutorial");
            var tutorial = tutorialObject.AddComponent<TutorialCenter>();
            var tutorialPanel = Ui("TutorialPanel", tutorialObject.transform, new Vector2(540, 960), new Vector2(800, 800));
            tutorialPanel.SetActive(false);
            tutorial.Animator = Animate(tutorialPanel, ("Hand", 1f));
            // The tutorial panel is not made by Screen, so it is registered here for Look by hand.
            Screens["Tutorial"] = tutorialPanel;
            // Play gets two listeners, added in this order: ButtonPlay.OnClick, then the
            // tutorial's DisplayTutorial.
            Click(play, buttonPlay, "OnClick");
            Click(play, tutorial, "DisplayTutorial");

            // Levels gets its listeners in BuildLevelsMenu, once LevelsMenu exists.
            var levels = StartButton("Levels", startMenu.transform);
            var openLevels = levels.AddComponent<OpenLevelsMenuButton>();
            openLevels.StartMenu = startMenu;
            openLevels.LevelsMenu = levelsMenu;
            var settingsButton = StartButton("Settings", startMenu.transform).AddComponent<ButtonSettings>();
            settingsButton.StartMenu = startMenu;
            settingsButton.SettingsMenu = settings;
            Click(settingsButton.gameObject, settingsButton, "OnClick");
            var howButton = StartButton("HowToPlay", startMenu.transform).AddComponent<HowToPlayButton>();
            howButton.StartMenu = startMenu;
            howButton.HowToPlayPanel = howToPlay;
            Click(howButton.gameObject, howButton, "OnClick");
            var achievements = StartButton("Achievements", startMenu.transform);
            Click(achievements, achievements.AddComponent<AchivementButton>(), "ShowAchivements");
            var leaderboard = StartButton("Leaderboard", startMenu.transform);
            // Found by name. Build made LeaderBoardUI before calling BuildUi.
            Click(leaderboard, GameObject.Find("LeaderBoardUI").GetComponent<LeaderBoardUI>(), "ShowLeaderboard");
            var rate = StartButton("Rate", startMenu.transform);
            Click(rate, rate.AddComponent<ButtonStar>(), "OpenStoreAppPage");
            rate.GetComponent<ButtonStar>().appleStoreLink = "";
            rate.GetComponent<ButtonStar>().googleStoreLink = "";

            // How to play.
            var howMenu = howToPlay.AddComponent<HowToPlayMenu>();
            howMenu.Animator = Animate(howToPlay, ("Hide", 0.5f), ("Display", 0.5f));
            howButton.HowToPlayMenu = howMenu;
            var closeHow = Ui("Close", howToPlay.transform, new Vector2(540, 200), new Vector2(200, 100)).AddComponent<CloseHowToPlayButton>();
            closeHow.HowToPlayMenu = howMenu;
            closeHow.TurnOnObjects = new[] { startMenu };
            closeHow.TurnOffObjects = new[] { howToPlay };
            Click(closeHow.gameObject, closeHow, "OnClick");

            BuildSettings(settings, startMenu);
            BuildLevelsMenu(levelsMenu, startMenu, buttonPlay, levels, openLevels);

            // The help offer after misses.
            var offer = alleviate.AddComponent<AlleviateMenu>();
            offer.Display = Ui("Picture", alleviate.transform, new Vector2(540, 1100), new Vector2(600, 600)).AddComponent<Image>();
            offer.AlleviationChecker = alleviationChecker;
            // Each alleviation type maps to a named sprite. Look prints the name of whichever
            // sprite Display shows.
            offer.AlleviationTexts = new List<AlleviationText>
            {
                new AlleviationText { Alleviation = AlleviationType.FirstDegree, Message = Picture("SlowerTurning") },
                new AlleviationText { Alleviation = AlleviationType.SkipLevel, Message = Picture("SkipLevel") }
            };
            var watch = Ui("Watch", alleviate.transform, new Vector2(540, 600), new Vector2(400, 120));
            var showAds = watch.AddComponent<ShowAdsButton>();
            showAds.AdsCenter = adsCenter;
            Click(watch, showAds, "OnClick");
            var skip = Ui("Skip", alleviate.transform, new Vector2(540, 400), new Vector2(400, 120)).AddComponent<SkipButton>();
            // Skip shows the game UI and hides nothing.
            skip.NeedActivate = new[] { gameUi };
            skip.NeedDisActivate = new GameObject[0];
            Click(skip.gameObject, skip, "OnClick");

            // The Chit button exists only when the host was started with --cheat.
            if (cheat)
            {
                var chit = Ui("Chit", root, new Vector2(60, 1860), new Vector2(120, 120));
                chit.AddComponent<Image>();
                chit.AddComponent<GameScene.HelpingScripts.Chit>();
            }
            // A 10 by 10 anchor at (540, 1300), handed to EffectMaker as its Nail.
            var nail = Ui("Nail", root, new Vector2(540, 1300), new Vector2(10, 10));
            Make("EffectMaker").AddComponent<EffectMaker>().Nail = nail.transform;

            // Floor and Main Camera were made in Build before this call. Their animators come from
            // Animate.
            buttonPlay.Floor = GameObject.Find("Floor").GetComponent<Animator>();
            buttonPlay.Camera = GameObject.Find("Main Camera").GetComponent<Animator>();
            return new UiParts { IntermediateMenu = menu, Tutorial = tutorial };
        }

        private static void BuildSettings(GameObject settings, GameObject startMenu)
        {
            // The page loader sits on the settings screen itself, so the social buttons below can
            // fetch it from there.
            settings.AddComponent<PageLoader>();
            var levelText = Ui("LevelLabel", settings.transform, new Vector2(540, 1400), new Vector2(400, 100)).AddComponent<Text>();
            levelText.gameObject.AddComponent<SettingsLevelDisplay>().DisplayLevel = levelText;
            // Minus keeps ChangeLevel's default ChangeValue; only Plus sets it, to 1.
            var minus = Ui("Minus", settings.transform, new Vector2(300, 1400), new Vector2(100, 100));
            Click(minus, minus.AddComponent<ChangeLevel>(), "OnClick");
            var plus = Ui("Plus", settings.transform, new Vector2(780, 1400), new Vector2(100, 100));
            var changeUp = plus.AddComponent<ChangeLevel>();
            changeUp.ChangeValue = 1;
            Click(plus, changeUp, "OnClick");

            var music = Ui("Music", settings.transform, new Vector2(400, 1100), new Vector2(150, 150));
            // The Image added here is the one whose sprite name Look prints for music. The sound
            // button below gets the same kind of Image.
            music.AddComponent<Image>();
            var musicButton = music.AddComponent<MusicButton>();
            musicButton.TurnedOn = Picture("MusicOn");
            musicButton.TurnedOff = Picture("MusicOff");
            Click(music, musicButton, "SwitchAudio");
            var sound = Ui("Sound", settings.transform, new Vector2(680, 1100), new Vector2(150, 150));
            sound.AddComponent<Image>();
            var soundButton = sound.AddComponent<SoundButton>();
            soundButton.TurnedOn = Picture("SoundOn");
            soundButton.TurnedOff = Picture("SoundOff");
            Click(sound, soundButton, "SwitchAudio");

            // Both social buttons share the settings screen's single PageLoader.
            var pageLoader = settings.GetComponent<PageLoader>();
            var facebook = Ui("Facebook", settings.transform, new Vector2(400, 800), new Vector2(150, 150)).AddComponent<FacebookButton>();
            facebook.PageLoader = pageLoader;
            Click(facebook.gameObject, facebook, "OnClick");
            var twitter = Ui("Twitter", settings.transform, new Vector2(680, 800), new Vector2(150, 150)).AddComponent<TwitterButton>();
            twitter.PageLoader = pageLoader;
            Click(twitter.gameObject, twitter, "OnClick");
            // Back shows the start menu and hides settings.
            SwitchButton("Back", settings.transform, new[] { startMenu }, new[] { settings });
        }

        private static void BuildLevelsMenu(GameObject levelsMenu, GameObject startMenu, ButtonPlay buttonPlay, GameObject levelsButton, OpenLevelsMenuButton openLevels)
        {
            var content = Ui("Content", levelsMenu.transform, new Vector2(540, 1700), new Vector2(900, 1400));
            var limiter = levelsMenu.AddComponent<ContentPositionLimiter>();
            limiter.Content = (RectTransform)content.transform;
            // The limiter's bounds for the content's y, set on its fields as they stand.
            limiter._minY = 1700;
            limiter._maxY = 3000;
            // Named Rim on purpose: Program.IconText marks icons parented to an object of this
            // name with "@".
            var rim = Ui("Rim", levelsMenu.transform, new Vector2(0, 0), new Vector2(200, 200));
            rim.AddComponent<Image>();
            var selection = rim.AddComponent<SelectionDisplayer>();

            var preparer = levelsMenu.AddComponent<LevelsMenuPreparer>();
            // Four icons per row in the content panel.
            preparer.IconInLine = 4;
            preparer.Content = content.transform;
            preparer.Rim = selection;
            preparer.ClickSoundSource = levelsMenu.AddComponent<AudioSource>();
            // The icon prefab sits under the holder at local zero, so it never shows or answers
            // clicks itself.
            var icon = Ui("LevelIcon", _prefabs, Vector2.zero, new Vector2(150, 150));
            icon.transform.localPosition = Vector3.zero;
            var levelIcon = icon.AddComponent<LevelIcon>();
            levelIcon.Image = icon.AddComponent<Image>();
            levelIcon.Animator = Animate(icon, ("Pulse", 1f));
            // Pressed is called with the argument true.
            Click(icon, levelIcon, "Pressed", true);
            preparer.IconPrefab = icon;

            var menu = levelsMenu.AddComponent<LevelsMenu>();
            menu.MenuPreparer = preparer;
            menu.Rim = selection;
            menu.ButtonPlay = buttonPlay;
            // The Levels button gets two listeners, added in order: OpenLevelsMenuButton.OnClick,
            // then LevelsMenu.Display.
            Click(levelsButton, openLevels, "OnClick");
            Click(levelsButton, menu, "Display");

            // Close shows the start menu and hides the level selection.
            var close = Ui("Close", levelsMenu.transform, new Vector2(540, 150), new Vector2(200, 100)).AddComponent<ButtonCloseSelectionMenu>();
            close.StartMenu = startMenu;
            close.SelectionMenu = levelsMenu;
            Click(close.gameObject, close, "OnClick");
        }

        /// <summary>
        /// Each achievement centre gets two thresholds, each ID paired with the count it needs: 1
        /// and 3 accurate shots, 2 and 5 attempts, 1 and 3 ad views, 1 and 3 days.
        /// </summary>
        private static void BuildAchievements(GameCenter gameCenter, AdsCenter adsCenter)
        {
            var root = Make("Achievements");
            var sniper = root.AddComponent<SniperAchivementCenter>();
            sniper.GameCenter = gameCenter;
            sniper.SniperAchivements = new List<SniperAchivement>
            {
                new SniperAchivement { ID = "sniper_1", AccurateShotsCount = 1 },
                new SniperAchivement { ID = "sniper_3", AccurateShotsCount = 3 }
            };
            var luckless = root.AddComponent<LucklessAchivementCenter>();
            luckless.GameCenter = gameCenter;
            luckless.LucklessAchivements = new List<LucklessAchivement>
            {
                new LucklessAchivement { ID = "luckless_2", AttempCount = 2 },
                new LucklessAchivement { ID = "luckless_5", AttempCount = 5 }
            };
            var televiewer = root.AddComponent<TeleviewerAchievementrCenter>();
            televiewer.AdsCenter = adsCenter;
            televiewer.Achivements = new List<TeleviewerAchivement>
            {
                new TeleviewerAchivement { ID = "televiewer_1", ViewsCount = 1 },
                new TeleviewerAchivement { ID = "televiewer_3", ViewsCount = 3 }
            };
            var regular = root.AddComponent<RegularPlayingAchivementCenter>();
            regular.Achivements = new List<RegularPlayer>
            {
                new RegularPlayer { Id = "regular_1", DaysCount = 1 },
                new RegularPlayer { Id = "regular_3", DaysCount = 3 }
            };
        }

        private static void BuildTools(bool cheat, ColoringObjectPool objectPool)
        {
            var backdrop = WorldRenderer("Backdrop", new Vector3(0, 5, -20));
            // Enabled here because WorldRenderer creates renderers switched off.
            backdrop.enabled = true;
            var colorChanger = backdrop.gameObject.AddComponent<SmoothColorChanger>();
            colorChanger.ColorTargets = new Renderer[] { backdrop };
            colorChanger.EmissionTargets = new Renderer[0];
            // Three backdrop colours with a switch rate of 3. Look prints the first target's
            // material colour.
            colorChanger.Colors = new[] { new Color(0.4f, 0.2f, 0.6f), new Color(0.2f, 0.5f, 0.7f), new Color(0.7f, 0.4f, 0.2f) };
            colorChanger.SwitchRate = 3;
            // Two props at x -3 and 3, z -4. Look prints their rotations.
            for (int i = 1; i <= 2; i++) Make("Prop" + i, null, new Vector3(i * 6 - 9, 0, -4)).AddComponent<RandomRotateOnStart>();

            var effect = Prefab("CollisionEffect");
            effect.AddComponent<EffectSettings>();
            Make("Collision", effect.transform).AddComponent<OnStartSendCollision>();
            var sparkle = ParticlePrefab("Sparkle").gameObject;
            // Found by name; BuildUi created EffectMaker, and this call comes after BuildUi.
            GameObject.Find("EffectMaker").GetComponent<EffectMaker>().EffectPrefab = sparkle;
            // Both effect prefabs, the collision effect and the sparkle, go to the instantiator.
            Make("EffectInstantiator").AddComponent<EffectInstantiator>().Effects = new[] { effect, sparkle };
            Make("ScreenshotInvoker").AddComponent<ScreenshotInvoker>();

            var setter = Make("MeshColliderSetter").AddComponent<MeshColliderSetter>();
            // Copies the pool's list after Build filled it, so the setter sees all level prefabs.
            setter.Prefabs = objectPool.ColoringObjects.ToArray();
        }

        private static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default(Vector3))
        {
            var go = new GameObject(name);
            // SetParent with false keeps local values, and the local position is set afterwards.
            // It is relative to the parent, or a world position when the parent is null.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = localPosition;
            return go;
        }

        private static GameObject Prefab(string name)
        {
            // Every prefab goes under the inactive holder, so _prefabs must already be set.
            return Make(name, _prefabs);
        }

        private static GameObject Ui(string name, Transform parent, Vector2 position, Vector2 size)
        {
            var go = Make(name, parent);
            // Size comes from sizeDelta. Unlike Make, this helper then sets a world position, so
            // Next lands at (540, 1100) whatever its parent.
            go.AddComponent<RectTransform>().sizeDelta = size;
            go.transform.position = position;
            return go;
        }

        private static GameObject Screen(string name, Transform parent, bool shown)
        {
            // Always full canvas size. The screen is registered under its name, and a repeated
            // name replaces the earlier entry.
            var screen = Ui(name, parent, new Vector2(540, 960), new Vector2(1080, 1920));
            screen.SetActive(shown);
            Screens[name] = screen;
            return screen;
        }

        private static GameObject StartButton(string name, Transform parent)
        {
            // childCount is read before the new button is parented, so the first button sits at
            // 1200 and each next one 130 lower.
            return Ui(name, parent, new Vector2(540, 1200 - 130 * parent.childCount), new Vector2(500, 110));
        }

        private static GameObject MenuButton(string name, Transform parent)
        {
            // Same stacking as StartButton, 200 apart from 1100, each button with Appear and Hide
            // clips.
            var button = Ui(name, parent, new Vector2(540, 1100 - 200 * parent.childCount), new Vector2(500, 150));
            Animate(button, ("Appear", 0.4f), ("Hide", 0.4f));
            return button;
        }

        private static void SwitchButton(string name, Transform parent, GameObject[] turnOn, GameObject[] turnOff)
        {
            // Every switch button sits at (540, 1000). It turns the first list on and the second
            // off.
            var close = Ui(name, parent, new Vector2(540, 1000), new Vector2(300, 100)).AddComponent<Close>();
            close.TurnOnObjects = turnOn;
            close.TurnOffObjects = turnOff;
            Click(close.gameObject, close, "OnClick");
        }

        /// <summary>
        /// A click handler set in the inspector: kept by copies of a prefab.
        /// </summary>
        private static void Click(GameObject buttonObject, Object target, string method, object argument = null)
        {
            // An existing Button is reused, so calling Click twice on one object stacks listeners
            // on the same button.
            var button = buttonObject.GetComponent<Button>() ?? buttonObject.AddComponent<Button>();
            button.onClick.AddPersistentListener(target, method, argument);
        }

        private static Animator Animate(GameObject go, params (string Name, float Length)[] clips)
        {
            var animator = go.AddComponent<Animator>();
            // The controller is named after the object. Clips keep the given order, so
            // animationClips[0] is the first pair passed in.
            animator.runtimeAnimatorController = new RuntimeAnimatorController { name = go.name };
            var list = new List<AnimationClip>();
            foreach (var clip in clips) list.Add(new AnimationClip { name = clip.Name, length = clip.Length });
            animator.runtimeAnimatorController.animationClips = list.ToArray();
            return animator;
        }

        private static ParticleSystem Particles(string name, Transform parent)
        {
            var particles = Make(name, parent).AddComponent<ParticleSystem>();
            // Each particle system gets its own white material named after the system.
            particles.GetComponent<Renderer>().sharedMaterial = Mat(name, Color.white);
            return particles;
        }

        private static ParticleSystem ParticlePrefab(string name)
        {
            return Particles(name, _prefabs);
        }

        private static MeshRenderer WorldRenderer(string name, Vector3 position)
        {
            var renderer = Make(name, null, position).AddComponent<MeshRenderer>();
            // Starts disabled, and callers enable it when it should show.
            renderer.enabled = false;
            return renderer;
        }

        private static FlyingScoreDisplay FlyingScorePrefab()
        {
            var root = Ui("FlyingScore", _prefabs, Vector2.zero, new Vector2(100, 100));
            var display = root.AddComponent<FlyingScoreDisplay>();
            display.Sign = Ui("Sign", root.transform, Vector2.zero, new Vector2(100, 100)).AddComponent<Image>();
            display.SignPlus = Picture("Plus");
            display.SignMinus = Picture("Minus");
            return display;
        }

        private static Material Mat(string name, Color color)
        {
            // Every material uses the Standard shader, with a name and main colour set.
            return new Material(Shader.Find("Standard")) { name = name, color = color };
        }

        private static Sprite Picture(string name)
        {
            // A 4 by 4 texture covered fully by the sprite, with its pivot at the centre.
            var sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        private static AudioClip Clip(string name, float seconds)
        {
            // Samples are seconds times 44100, truncated, in one channel. 2 s gives 88200 samples.
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }
    }
}
