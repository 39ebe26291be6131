/*
 * Speed state that raises speed linearly on each GetSpeed call and invokes its callback once the
 * speed reaches the maximum.
 */
using System;
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public class Acceleration : SpeedState
    {
        private float _currentSpeed;
        private float _maxSpeed;
        private readonly float _accelerationSpeed;

        private Action<float> _reachMaxSpeed;

        public Acceleration(float currentSpeed, float maxSpeed, float accelerationSpeed, Action<float> onReachMaxSpeed)
        {
            _currentSpeed = currentSpeed;
            _maxSpeed = maxSpeed;
            _accelerationSpeed = accelerationSpeed;

            _reachMaxSpeed += onReachMaxSpeed;
        }

        public override float GetSpeed()
        {
            // Expects one call per physics step, e.g. 0.02 s × 100 adds 2 per call. The callback
            // runs on every call at or above the maximum until the owner replaces this state, and
            // the speed keeps rising meanwhile.
            _currentSpeed += Time.fixedDeltaTime * _accelerationSpeed;
            if (_currentSpeed >= _maxSpeed)
            {
                _reachMaxSpeed(_currentSpeed);
            }

            return _currentSpeed;
        }
    }
}
