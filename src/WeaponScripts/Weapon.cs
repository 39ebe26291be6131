/*
 * Loads and fires pooled bullets at a ColoringObject. Recharge takes a bullet in a random
 * still-unpainted color from BulletPool and places it at SpawnPosition; FixedUpdate eases it to
 * ShootPosition, then marks it ready and calls Recharged; Shoot launches it with Go. New recharges
 * come from Bullet's miss path and from the target's PartlyPainted event.
 */
using System;
using UnityEngine;
using GameScene.ColorsObject;
using GameScene.AudioManaging;

namespace GameScene.WeaponScripts
{
    public class Weapon : MonoBehaviour
    {
        public Bullet BulletPrefab;
        public Transform SpawnPosition;
        public Transform ShootPosition;
        public Transform CheckTargetPosition;
        public Transform InteractPoint;
        public Transform HidePoint;

        public Action<Bullet> Recharged;

        public float RechargingSpeed = 1;
        public float ShootSoundDelay;

        private Bullet _bullet;
        private Transform _bulletTransform;
        private bool _recharging;
        private bool _readyForShoot;
        private ColoringObject _target;
        private Animator _animator;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
            // Prewarms the shared pool with six bullets.
            BulletPool.Singelton.Init(BulletPrefab, 6);
        }

        public void Init(ColoringObject target)
        {
            _target = target;
            _target.PartlyPainted += x => Recharge();
        }

        public void Recharge()
        {
            // Ignored while a loaded bullet is waiting to be fired.
            if (_readyForShoot)
            {
                return;
            }

            _animator.SetTrigger("Shoot");
            _bullet = BulletPool.Singelton.GetBullet();
            _bullet.Init(GetAvailableTargetColor(), CheckTargetPosition, InteractPoint, HidePoint, this);
            _bulletTransform = _bullet.transform;
            _bulletTransform.position = SpawnPosition.position;
            _recharging = true;
        }

        private GameColor GetAvailableTargetColor()
        {
            // Integer Random.Range excludes its maximum, so every index in the list can be picked;
            // the list must not be empty.
            return _target.YetUnpaintedColors[UnityEngine.Random.Range(0, _target.YetUnpaintedColors.Count)];
        }

        public void Shoot()
        {
            // Fires only after the bullet has reached ShootPosition and only once per load.
            if (_recharging || !_readyForShoot)
            {
                return;
            }

            _bullet.Go();

            _readyForShoot = false;

            AudioCenter.Instance.Play(AudioCenter.Instance.ShootSound, ShootSoundDelay);
        }

        private void FixedUpdate()
        {
            if (!_recharging)
            {
                return;
            }

            // Slerp treats both positions as vectors from the world origin, so the path curves;
            // each step covers fixedDeltaTime * RechargingSpeed of what remains, about 2% at 0.02
            // s and speed 1.
            _bulletTransform.position = Vector3.Slerp(_bulletTransform.position, ShootPosition.position, Time.fixedDeltaTime * RechargingSpeed);
            if (Vector3.Distance(_bulletTransform.position, ShootPosition.position) < 0.001f)
            {
                _recharging = false;
                _readyForShoot = true;
                // Recharged must have a subscriber, or this call throws.
                Recharged(_bullet);
            }
        }
    }
}
