/*
 * Plays a gate's effects: once Init subscribes to a coloring object's PaintedFull event, full
 * painting spawns a splash; the door methods set animator triggers, and opening also plays the
 * door sound delayed by OpenDoorDelay.
 */
using GameScene.AudioManaging;
using UnityEngine;

namespace GameScene.ColorsObject.Delivery
{
    public class Gates : MonoBehaviour
    {
        public float OpenDoorDelay;
        public GameObject SplashEffect;
        public Transform SplashPosition;
        private Animator _animator;

        private void Awake()
        {
            // An Animator must be on this GameObject before the door methods run.
            _animator = this.GetComponent<Animator>();
        }

        public void Init(ColoringObject obj)
        {
            // Each Init call adds another handler.
            obj.PaintedFull += x =>
            {
                Splash();
            };
        }

        void Splash()
        {
            Instantiate(SplashEffect, SplashPosition.position, Quaternion.identity);
        }

        public void StartOpenDoors()
        {
            _animator.SetTrigger("Open");
            AudioCenter.Instance.Play(AudioCenter.Instance.OpenDoorsSound, OpenDoorDelay);
        }

        public void CloseDoors()
        {
            _animator.SetTrigger("Close");
        }
    }
}
