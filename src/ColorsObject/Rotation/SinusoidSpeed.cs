/*
 * Speed state that swings between a minimum and a maximum. It wraps an Acceleration or a
 * Deacceleration. Each time the wrapped state hits its limit, it is replaced with the opposite one
 * at a random rate. The swing starts by accelerating from the minimum.
 */
using GameScene.HelpOptimization;
using System;
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public class SinusoidSpeed : SpeedState
    {
        private float _minSpeed;
        private float _maxSpeed;
        private float _acceleration;
        private float _minAcceleration;
        private float _maxAcceleration;
        private SpeedState _speedState;

        public SinusoidSpeed(float minSpeed, float maxSpeed, float acceleration)
        {
            _minSpeed = minSpeed;
            _maxSpeed = maxSpeed;
            _acceleration = acceleration;
            // The random rate on each reversal lies between these bounds, e.g. 70 to 140 for a
            // base of 100.
            _minAcceleration = 0.7f * acceleration;
            _maxAcceleration = 1.4f * acceleration;

            _speedState = new Acceleration(minSpeed, maxSpeed, acceleration, InverseSpeedChanging);
        }

        private void InverseSpeedChanging(float currentSpeed)
        {
            var acceleration = UnityEngine.Random.Range(_minAcceleration, _maxAcceleration);

            // This runs inside the old state's GetSpeed call. The new state starts from the speed
            // where the old one stopped, which can be up to one step past the limit.
            if (_speedState as Acceleration != null)
                _speedState = new Deacceleration(currentSpeed, _minSpeed, acceleration, InverseSpeedChanging);

            else
                _speedState = new Acceleration(currentSpeed, _maxSpeed, acceleration, InverseSpeedChanging);
        }

        public override float GetSpeed()
        {
            return _speedState.GetSpeed();
        }
    }
}
