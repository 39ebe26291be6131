/*
 * MonoBehaviour that turns its transform about Y using a RotationState built from inspector
 * settings. Init stores the alleviation checker. After 10 seconds, through CoroutineSimulator, it
 * builds the state and enables FixedUpdate rotation. Speeds and acceleration are scaled by
 * AlleviateMultiplier1 while first-degree alleviation is active. StartWinnigRotation swaps in a
 * one-direction decelerating state that settles at a constant win speed.
 */
using GameScene.GameControlling;
using GameScene.HelpOptimization;
using UnityEngine;
using System;

namespace GameScene.ColorsObject.Rotation
{
    public class RotationController : MonoBehaviour
    {
        public RotationType RotationType;
        public SpeedStability SpeedStability;
        public RotationDirection StartDirection = RotationDirection.Clockwise;
        public float MinSpeed = 200;
        public float StartSpeed = 300;
        public float MaxSpeed = 400;

        /// <summary>
        /// Range limits the inspector slider only; the value is a plain multiplier.
        /// </summary>
        [Range(0.1f, 0.95f)]
        public float AlleviateMultiplier1 = 0.65f;
        public float AlleviateMultiplier2 = 0.4f;
        public float Acceleration = 100;
        /// <summary>
        /// Target speed for the win spin and its deceleration rate, in the same degrees-per-second
        /// units as the other speeds.
        /// </summary>
        private float _winSpeed = 100;
        private float StopPower = 200f;

        public float ChangeDirectionInterval = 6;
        public float ChangeSpeedInterval = 5;

        private RotationState _rotationState;
        private AlleviationChecker _alleviationChecker;
        private bool _rotate;

        public void Init(AlleviationChecker alleviationChecker)
        {
            _alleviationChecker = alleviationChecker;
            CoroutineSimulator.Singelton.Run(() =>
            {
                // The speeds are corrected for the alleviation type in effect at this moment, not
                // at Init.
                _rotationState = GetState();
                _rotate = true;
            }
            , 10);
        }

        /// <summary>
        /// Reads the current state, so it must run after Init's delayed setup has built it.
        /// </summary>
        public void StartWinnigRotation()
        {
            var dir = _rotationState.Direction;
            // For accelerating or decelerating states this call also advances the speed by one
            // step.
            var speed = _rotationState.GetSpeed();
            // Slows from the current speed by StopPower per second, e.g. from 300 it takes (300 −
            // 100) / 200 = 1 s. On reaching _winSpeed the callback swaps in a constant _winSpeed
            // rotation in the captured direction.
            _rotationState = new UnilateralRotation(this.transform, _rotationState.Direction, new Deacceleration(speed, _winSpeed, StopPower, (x) => { MakePermanentMoving(_winSpeed, dir); }));
        }

        private void MakePermanentMoving(float lastSpeed, RotationDirection direction)
        {
            _rotationState = new UnilateralRotation(this.transform, direction, new PermanentSpeed(lastSpeed));
        }

        private RotationState GetState()
        {
            if (RotationType == RotationType.Unilateral)
                return new UnilateralRotation(this.transform, StartDirection, GetSpeedState());
            else
                return new BilateralRotation(this.transform, ChangeDirectionInterval, GetSpeedState(), StartDirection);
        }

        private SpeedState GetSpeedState()
        {
            if (SpeedStability == SpeedStability.SmoothChanging)
            {
                // Acceleration is corrected too, so alleviation slows both the speeds and how fast
                // they change.
                return new SinusoidSpeed(GetCorrectedSpeed(MinSpeed), GetCorrectedSpeed(MaxSpeed), GetCorrectedSpeed(Acceleration));
            }
            else if (SpeedStability == SpeedStability.QuickChanging)
            {
                // Auto-switching is on only for one-direction rotation; BilateralRotation instead
                // switches the speed on each direction flip.
                return new QuickSwitchedSpeed(GetCorrectedSpeed(StartSpeed), GetCorrectedSpeed(MinSpeed), GetCorrectedSpeed(MaxSpeed), ChangeSpeedInterval, RotationType == RotationType.Unilateral);
            }
            else
            {
                return new PermanentSpeed(GetCorrectedSpeed(StartSpeed));
            }
        }

        private float GetCorrectedSpeed(float defaultSpeed)
        {
            // For example, MaxSpeed 400 × 0.65 gives 260; any other alleviation type leaves the
            // speed unchanged.
            if (_alleviationChecker.AlleviationType == AlleviationType.FirstDegree)
            {
                return AlleviateMultiplier1 * defaultSpeed;
            }
            else
                return defaultSpeed;
        }

        private void FixedUpdate()
        {
            // Skips steps until the delayed state exists.
            if (!_rotate) return;
            _rotationState.Rotate();
        }
    }
}
