/*
 * Lazily created singleton that keeps inactive Bullet instances under the scene's Weapon and hands
 * them out last-in, first-out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.WeaponScripts
{
    public class BulletPool
    {
        private static BulletPool _singelton;
        public static BulletPool Singelton
        {
            get
            {
                return _singelton ?? (_singelton = new BulletPool());
            }
            set { _singelton = value; }
        }

        private Bullet _bullet;
        private List<Bullet> _pool;
        private Transform _parent;
        
        /// <summary>
        /// Must run before GetBullet; a second call starts a new list and drops the bullets from
        /// the first.
        /// </summary>
        public void Init(Bullet prefab, int width)
        {
            _bullet = prefab;
            _pool = new List<Bullet>();
            _parent = Object.FindObjectOfType<Weapon>().transform;
            ExtendPool(width);
        }

        private void ExtendPool(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Spawned at (100, 100, 100) and then deactivated; with an active prefab,
                // Bullet.Awake runs here once per copy.
                Bullet bullet = Object.Instantiate(_bullet, new Vector3(100, 100, 100), Quaternion.identity);
                bullet.transform.parent = _parent;
                bullet.gameObject.SetActive(false);
                _pool.Add(bullet);
            }
        }

        public Bullet GetBullet()
        {
            // An empty pool grows by one, so a request never fails: with all six prewarmed bullets
            // out, a seventh is created.
            if (_pool.Count == 0)
            {
                ExtendPool(1);
            }

            Bullet bullet = _pool[_pool.Count - 1];
            _pool.RemoveAt(_pool.Count-1);
            bullet.gameObject.SetActive(true);
            return bullet;
        }

        /// <summary>
        /// Adds without any duplicate check, then deactivates the bullet.
        /// </summary>
        public void TakeBullet(Bullet bullet)
        {
            _pool.Add(bullet);
            bullet.gameObject.SetActive(false);
        }
    }
}
