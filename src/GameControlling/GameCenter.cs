/*
 * Drives the level loop. It restores the opened level from saved progress, shows the level number,
 * asks ColoringManager for the next coloring object and routes that object's PaintedFull and
 * Exploded events back here. A full coloring saves progress, opens and advances the level, blocks
 * shooting and shows the intermediate menu. GetNextColorObject then removes the current object and
 * replays the number animation before fetching the next one. A miss lets AlleviationChecker decide
 * when to clear the platform and fetch again, and other components follow progress through the
 * four events.
 */
using System;
using System.Collections.Generic;
using GameScene.AudioManaging;
using GameScene.ColorsObject;
using GameScene.Environment;
using GameScene.HelpOptimization;
using GameScene.ScoreManaging;
using GameScene.Socials;
using GameScene.UI.IntermedaiteMenu;
using KHD;
using UnityEngine;

namespace GameScene.GameControlling
{
    public class GameCenter : MonoBehaviour
    {
        /// <summary>
        /// NextLevelOpened carries the new OpenedLevel; ObjectFullColored carries the level just
        /// finished, raised before CurrentLevel advances.
        /// </summary>
        public event Action<int> NextLevelOpened;
        /// <summary>
        /// Raised once per exploded object, before AlleviationChecker decides whether to clear the
        /// platform.
        /// </summary>
        public event Action MissShot;
        public event Action<int> ObjectFullColored;
        /// <summary>
        /// Raised after the weapon, backlight and shoot point have been pointed at the new object.
        /// </summary>
        public event Action<ColoringObject> NextObjectAvailable;

        /// <summary>
        /// Setting the level also switches ColoringObjectPool to that level, so the pool must be
        /// initialized before the first assignment.
        /// </summary>
        public static int CurrentLevel
        {
            get { return _currentLevel; }
            set
            {
                _currentLevel = value;
                ColoringObjectPool.Singelton.SwitchPool(_currentLevel);
            }
        }
        /// <summary>
        /// Highest level the player may play; Awake sets it to one past the saved passed count and
        /// OpenNextLevel raises it.
        /// </summary>
        public static int OpenedLevel { get; set; }

        public ColoringManager ColoringManager;
        public PlayerControl PlayerControl;
        public LevelNumberDisplay LevelDisplay;
        public IntermediateMenu IntemediateMenu;
        public PodiumBacklight PodiumBacklight;
        public AlleviationChecker AlleviationChecker;
        public ShootPoint ShootPoint;
        public TutorialCenter TutorialCenter;
        public ScoreCenter ScoreCenter;
        public LeaderBoardUI LoaderBoardUI;
       
        private static int _currentLevel;

        private void Awake()
        {
            OpenedLevel = SavingDataManager.Singelton.PassedLevels + 1;
            // Writes the field rather than the property, because the property's SwitchPool call
            // would reach the pool before Init on the next line. Example: 4 passed levels give
            // OpenedLevel and CurrentLevel 5.
            _currentLevel = OpenedLevel;
            ColoringObjectPool.Singelton.Init();
            ColoringObjectPool.Singelton.SwitchPool(CurrentLevel);

            // ScoreCenter subscribes to NextObjectAvailable here, before the first object can
            // arrive.
            ScoreCenter.Init(this);
        }

        private void Start()
        {
            AudioCenter.Instance.Init();
        }

        /// <summary>
        /// The level number animation plays first, and GetColoringObject runs only after its delay.
        /// </summary>
        public void StartGame()
        {
            LevelDisplay.Init();
            LevelDisplay.DispayLevel(CurrentLevel, GetColoringObject);
            
        }

        public void GetColoringObject()
        {
            ColoringManager.GetColoringObject(OnObjectOnTargetPlace);
        }

        /// <summary>
        /// Callback from ColoringManager once an object is in place; it subscribes to that object's
        /// events each time one arrives.
        /// </summary>
        void OnObjectOnTargetPlace(ColoringObject target)
        {
            target.PaintedFull += OnColoringObjectPaintedFull;
            target.Exploded += OnColoringObjectExploded;

            PlayerControl.InitTarget(target);
            PodiumBacklight.TargetObject = target;
            // Moves the shoot point forward by the object's WidthInfo width, so every coloring
            // object needs a WidthInfo component.
            ShootPoint.Init(target.GetComponent<WidthInfo>().Width);

            if (NextObjectAvailable != null)
            {
                NextObjectAvailable(target);
            }
        }

        /// <summary>
        /// Progress is saved and ObjectFullColored reports the finished level before CurrentLevel
        /// is incremented. Example: finishing level 7 saves 7, reports 7, then moves to 8.
        /// </summary>
        void OnColoringObjectPaintedFull(ColoringObject target)
        {
            SavingDataManager.Singelton.SavePassedLevel(CurrentLevel);
            SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("PassLevel", new Dictionary<string, string>() { { "Number", CurrentLevel.ToString() } });
            if (ObjectFullColored != null) ObjectFullColored(CurrentLevel);
            OpenNextLevel();

            CurrentLevel++;
            ColoringObjectPool.Singelton.SwitchPool(CurrentLevel);
            // Shooting stays off until the next object's PlayerControl.InitTarget turns it back
            // on.
            PlayerControl.CanShoot = false;
            IntemediateMenu.Display();

            LoaderBoardUI.OnPostScore(ScoreCenter._totalScore);
        }

        /// <summary>
        /// Removes the current object first, then shows the number of the already advanced
        /// CurrentLevel, then requests the next object.
        /// </summary>
        public void GetNextColorObject()
        {
            AlleviationChecker.Reset();
            ColoringManager.RemoveCurrent(()=> LevelDisplay.DispayLevel(CurrentLevel, GetColoringObject));
        }

        /// <summary>
        /// Saves and opens the level as a full coloring does, but raises no ObjectFullColored and
        /// shows no menu.
        /// </summary>
        public void SkipLevel()
        {
            SavingDataManager.Singelton.SavePassedLevel(CurrentLevel);
            SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("SkipLevel", new Dictionary<string, string>() { { "Number", CurrentLevel.ToString() } });
            OpenNextLevel();
            CurrentLevel++;

            LevelDisplay.DispayLevel(CurrentLevel, GetColoringObject);
        }

        void OnColoringObjectExploded(ColoringObject obj)
        {
            SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("MissShot", new Dictionary<string, string>() { { "Number", CurrentLevel.ToString() } });

            if (MissShot != null) MissShot();

            // The callback clears the empty platform and requests a fresh object; whether and when
            // it runs is up to AlleviationChecker.
            AlleviationChecker.CheckAttemp(() => ColoringManager.RemoveAwayEmtyCurrentPlatform(GetColoringObject));

            LoaderBoardUI.OnPostScore(ScoreCenter._totalScore);
        }

        /// <summary>
        /// Raises OpenedLevel by one on every call, whatever CurrentLevel is, and reports the new
        /// value.
        /// </summary>
        void OpenNextLevel()
        {
            OpenedLevel++;
            if (NextLevelOpened != null) NextLevelOpened(OpenedLevel);
        }
    }
}
