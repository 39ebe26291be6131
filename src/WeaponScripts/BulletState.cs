/*
 * One leg of a bullet's flight: each Move shifts the transform toward lower z by Speed *
 * fixedDeltaTime, and the first time z drops below EndPosition it raises OnTargetPosition once and
 * stops.
 */
using UnityEngine;
using System;

namespace GameScene.WeaponScripts
{
    public class BulletState
    {
        protected Transform Bullet;
        protected float EndPosition;
        protected float Speed;
        public event Action OnTargetPosition;

        private bool _come;

        public BulletState(Transform bullet, float endPosition, float speed)
        {
            Bullet = bullet;
            EndPosition = endPosition;
            Speed = speed;
        }

        public void Move()
        {
            if (_come)
            {
                return;
            }

            // Example: speed 20 with a 0.02 s step moves 0.4 units, so the bullet can end up to
            // one step past EndPosition.
            Bullet.position -= new Vector3(0, 0, Speed * Time.fixedDeltaTime);
            if (Bullet.position.z < EndPosition)
            {
                if (OnTargetPosition != null)
                {
                    OnTargetPosition();
                }
                _come = true;
            }
        }
    }
}
