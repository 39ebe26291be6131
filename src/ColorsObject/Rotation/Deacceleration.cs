/*
 * Speed state that lowers speed linearly on each GetSpeed call and invokes its callback once the
 * speed reaches the minimum.
 */
using System;
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public class Deacceleration : SpeedState
    {
        private float _currentSpeed;
        private readonly float _minSpeed;
        private readonly float _deaccelerationSpeed;

        private Action<float> _reachMinSpeed;

        public Deacceleration(float currentSpeed, float minSpeed, float deaccelerationSpeed, Action<float> onReachMinSpeed)
        {
            _currentSpeed = currentSpeed;
            _minSpeed = minSpeed;
            _deaccelerationSpeed = deaccelerationSpeed;
            _reachMinSpeed += onReachMinSpeed;
        }

        public override float GetSpeed()
        {
            // For example, at a rate of 200 and a 0.02 s step, each call subtracts 4. The callback
            // runs on every call at or below the minimum until the owner replaces this state, and
            // the speed keeps falling meanwhile.
            _currentSpeed -= Time.fixedDeltaTime * _deaccelerationSpeed;
            if (_currentSpeed <= _minSpeed)
            {
                _reachMinSpeed(_currentSpeed);
            }

            return _currentSpeed;
        }
    }
}
