/*
 * Remembers its start position in Awake and places itself along z at a given distance from that
 * start on each Init, so repeated calls do not add up.
 */
using UnityEngine;

namespace GameScene.HelpOptimization
{
    public class ShootPoint : MonoBehaviour
    {
        private Vector3 _defaultPosition;
        private Transform _transform;
        
        private void Awake()
        {
            _transform = transform;
            _defaultPosition = _transform.position;
        }

        public void Init(float distance)
        {
            _transform.position = _defaultPosition + new Vector3(0, 0, distance);
        }
    }
} 
