/*
 * Relays a bullet hit to HitByBullet subscribers; Activate needs at least one subscriber because
 * the event is invoked without a null check.
 */
using GameScene.WeaponScripts;
using System;
using UnityEngine;

namespace GameScene.ColorsObject
{
    public class PartTrigger : MonoBehaviour
    {
        public event Action<Bullet> HitByBullet;

        public void Activate(Bullet bullet)
        {
            HitByBullet(bullet);
        }
    }
}
