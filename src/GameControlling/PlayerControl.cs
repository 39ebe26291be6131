/*
 * Arms the weapon for each new target on a short schedule and fires it on a left mouse press or
 * touch while shooting is allowed. Through CoroutineSimulator, InitTarget hands the weapon its
 * target, recharges it and only then sets CanShoot.
 */
using GameScene.ColorsObject;
using GameScene.HelpOptimization;
using GameScene.WeaponScripts;
using UnityEngine;

namespace GameScene.GameControlling
{
    public class PlayerControl : MonoBehaviour
    {
        /// <summary>
        /// Hidden from the Inspector; set from code by InitTarget's scheduled callback and by
        /// GameCenter.
        /// </summary>
        [HideInInspector]
        public bool CanShoot;

        public Weapon Weapon;

        /// <summary>
        /// The integer delays select CoroutineSimulator's frame-count overload, so these steps run
        /// 2, 5 and 6 frames later, in that order.
        /// </summary>
        public void InitTarget(ColoringObject target)
        {
            CoroutineSimulator.Singelton.Run(()=> Weapon.Init(target), 2);
            CoroutineSimulator.Singelton.Run(Weapon.Recharge, 5);
            CoroutineSimulator.Singelton.Run(() => CanShoot = true, 6);
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0) && CanShoot && IsTouchInPossibleRange())
            {
                Weapon.Shoot();
            }
        }

        /// <summary>
        /// Excludes the top fifth of the screen: with a height of 1920, only presses below y 1536
        /// count.
        /// </summary>
        private bool IsTouchInPossibleRange()
        {
            return Input.mousePosition.y < Screen.height * 0.8f;
        }
    }
} 
