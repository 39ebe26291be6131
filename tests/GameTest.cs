using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using GameScene.ColorsObject;
using GameScene.GameControlling;
using GameScene.WeaponScripts;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Loads the example's scene in a fresh save folder and drives it with the example's commands.
    /// </summary>
    public abstract class GameTest
    {
        protected readonly StringWriter Output = new StringWriter();
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            // The save is read once a process; a test's game starts as a fresh install would.
            typeof(SavingDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Time.timeScale = 1;
            AppLovin.HasAds = true;
            Console.SetOut(Output);
            Host.Errors.Clear();
            Program.Start(false);
        }

        protected static void Do(params string[] commands)
        {
            foreach (var command in commands) Program.Run(command);
        }

        protected static T Find<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }

        protected static ColoringObject Target
        {
            get { return Find<ColoringManager>().ColoringObject; }
        }

        protected static Weapon Weapon
        {
            get { return Find<Weapon>(); }
        }

        protected static Bullet LoadedBullet
        {
            get { return (Bullet)typeof(Weapon).GetField("_bullet", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Weapon); }
        }

        protected static bool Ready
        {
            get { return (bool)typeof(Weapon).GetField("_readyForShoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Weapon); }
        }

        /// <summary>
        /// Play, then a tap once the tutorial takes taps, which hides it.
        /// </summary>
        protected static void Play()
        {
            Do("click Play", "wait 5", "tap", "wait 0.2");
        }

        /// <summary>
        /// The part the gun would hit now.
        /// </summary>
        protected static ColoringPart Front()
        {
            RaycastHit hit;
            return Physics.Raycast(new Ray(Weapon.CheckTargetPosition.position, Vector3.back), out hit) ? hit.collider.GetComponent<ColoringPart>() : null;
        }

        /// <summary>
        /// Waits, up to a minute, for a loaded bullet and a part in front that the condition accepts, then taps.
        /// </summary>
        protected static ColoringPart ShootWhen(Func<ColoringPart, Bullet, bool> accept)
        {
            for (int i = 0; i < 3600; i++)
            {
                var front = Front();
                // Well inside the part, so that it is still in front when the bullet checks.
                if (Ready && front != null && Mathf.Abs(front.transform.position.x) < 0.4f && accept(front, LoadedBullet))
                {
                    Do("tap");
                    return front;
                }
                Host.Step();
            }
            throw new Exception("no chance to shoot");
        }

        protected static ColoringPart PaintOne()
        {
            return ShootWhen((part, bullet) => part.State == PartState.NonColored && part.Color == bullet.Color);
        }

        protected static ColoringPart MissOne()
        {
            return ShootWhen((part, bullet) => part.Color != bullet.Color);
        }

        /// <summary>
        /// Paints every part of the current object.
        /// </summary>
        protected static void PassLevel()
        {
            while (Target.Parts.Any(p => p.State == PartState.NonColored))
            {
                PaintOne();
                Do("wait 0.5");
            }
        }
    }
}
