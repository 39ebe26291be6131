/*
 * Spawns an effect prefab at the screen position of the Nail transform, pushed a set distance into
 * the scene along the main camera's ray.
 */
using UnityEngine;

namespace GameScene.GameControlling
{
    public class EffectMaker : MonoBehaviour
    {
        public GameObject EffectPrefab;
        public Transform Nail;
        private Camera _camera;
        public float EffectDistanceFromScreen = 10;
        
        private void Awake()
        {
            _camera = Camera.main;
        }

        public void MakeEffect()
        {
            var effect = Instantiate(EffectPrefab);
            // Nail.position is used as a screen point in pixels, and its z sets the depth for
            // ScreenToWorldPoint.
            effect.transform.position = _camera.ScreenToWorldPoint(Nail.position);
            // Moves the effect EffectDistanceFromScreen units further along the view ray through
            // that screen point.
            effect.transform.position += _camera.ScreenPointToRay(Nail.position).direction * EffectDistanceFromScreen;
        }
    }
}
