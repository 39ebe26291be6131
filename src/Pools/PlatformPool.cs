/*
 * Keeps a stack of pre-built delivery platforms. Awake creates Count of them, initialises each
 * with the DeliveryCenter's gates and points, parents them here and deactivates them. GetPlatform
 * pops the most recently stored one, activates it and detaches it, and TakePlatform pushes one
 * back and deactivates it.
 */
using System.Collections.Generic;
using GameScene.ColorsObject.Delivery;
using UnityEngine;

namespace GameScene.Pools
{
    public class PlatformPool : MonoBehaviour
    {
        public static PlatformPool Singelton{ get { return _singelton; }}

        private static PlatformPool _singelton;

        public DeliveryPlatform PlatformPrefab;
        public DeliveryCenter DeliveryCenter; 
        
        private Transform _transf;
        private List<DeliveryPlatform> _pool;

        public int Count = 3;

        private void Awake()
        {
            _pool = new List<DeliveryPlatform>();
            _transf = transform;
            _singelton = this;
            ExtendPool(Count);
        }

        void ExtendPool(int count)
        {
            for (int i = 0; i < count; i++)
            {
                var platform = Instantiate(PlatformPrefab);
                platform.transform.parent = _transf;
                _pool.Add(platform);

                platform.Init(DeliveryCenter.Gates, DeliveryCenter.DeliveryPoint.position,
                    DeliveryCenter.FlyAwayPoint.position);
                platform.gameObject.SetActive(false);
            }
        }

        public DeliveryPlatform GetPlatform()
        {
            // Takes from the end, so the platform returned last is handed out next; the pool does
            // not grow after Awake, and an empty pool makes this index -1 and throws.
            var platform = _pool[_pool.Count-1];
            _pool.RemoveAt(_pool.Count-1);
            platform.gameObject.SetActive(true);
            platform.transform.parent = null;
            return platform;
        }

        public void TakePlatform(DeliveryPlatform plat)
        {
            // Returned platforms keep their state; Init is not run on them again.
            _pool.Add(plat);
            plat.transform.parent = transform;
            plat.gameObject.SetActive(false);
        }
    }
} 
