/*
 * Rotation state that turns the target about Y and flips direction at a fixed interval. A
 * countdown, started full, shrinks in Rotate. On expiry the direction toggles, ChangeDirection
 * fires and the countdown refills. If the speed state is a QuickSwitchedSpeed, each flip also
 * draws a new random speed.
 */
using GameScene.GameControlling;
using System;
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public class BilateralRotation : RotationState
    {
        public event Action<RotationDirection> ChangeDirection;

        private float _changingInterval;
        private float _timer;

        public BilateralRotation(Transform target, float changingInterval, SpeedState speedState, RotationDirection direction)
            : base(target, speedState)
        {
            _changingInterval = changingInterval;
            _timer = _changingInterval;
            Direction = direction;

            QuickSwitchedSpeed quickSwitchedSpeed = speedState as QuickSwitchedSpeed;

            if (quickSwitchedSpeed != null)
            {
                ChangeDirection += (x) => { quickSwitchedSpeed.Switch(); };
            }
        }

        public override void Rotate()
        {
            // Rotate is called from FixedUpdate, where Unity's deltaTime returns the fixed step,
            // so timer and angle advance by the same amount.
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                SwitchDirection();
                _timer = _changingInterval;
            }
            // The Direction enum cast to int multiplies the speed, e.g. 300 degrees/s × 0.02 s
            // gives a 6-degree step scaled by that value.
            Target.eulerAngles += new Vector3(0, (int)Direction * SpeedState.GetSpeed() * Time.fixedDeltaTime, 0);
        }

        private void SwitchDirection()
        {
            Direction = (Direction == RotationDirection.Clockwise ? RotationDirection.Counterclockwise : RotationDirection.Clockwise);
            if (ChangeDirection != null)
                ChangeDirection(Direction);
        }
    }
}
