/*
 * Plays a removal animation for a delivery platform. RemovePlatform plays a drone sound, stores
 * the platform, fires the animator's Remove trigger and schedules two timed actions: the caller's
 * callback, then a reset of the platform and its Target. TakePlatform reparents the stored
 * platform under this object's first child. Init must run first so the animator is set.
 */
using GameScene.AudioManaging;
using GameScene.GameControlling;
using GameScene.HelpOptimization;
using System;
using UnityEngine;

namespace GameScene.ColorsObject.Delivery
{
    public class PlatformRemover : MonoBehaviour
    {
        private float StateSpeed = 0.8f;

        private Animator _animator;
        private DeliveryPlatform _targetPlatform;

        public void Init()
        {
            _animator = GetComponent<Animator>();
        }

        public void RemovePlatform(DeliveryPlatform platform, Action callback)
        {
            AudioCenter.Instance.Play(AudioCenter.Instance.DronSound, 0);
            _targetPlatform = platform;

            _animator.SetTrigger("Remove");

            // The wait is the first clip's length divided by StateSpeed, e.g. a 2 s clip gives 2 /
            // 0.8 = 2.5 s.
            var time = _animator.runtimeAnimatorController.animationClips[0].length / StateSpeed;
            CoroutineSimulator.Singelton.Run(() => { callback(); }, time);
            // The reset runs 0.2 s after the callback, so the callback still sees the platform
            // unreset.
            CoroutineSimulator.Singelton.Run(() => { _targetPlatform.Target.Reset(); _targetPlatform.Reset(); }, time + 0.2f);
        }

        public void TakePlatform()
        {
             _targetPlatform.transform.parent = transform.GetChild(0);
        }
    }
}
