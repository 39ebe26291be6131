/*
 * Moves a platform along a direction vector each physics step. The direction is reversed once the
 * platform leaves a square of half-width amplitude around the start, measured on X and Z.
 */
using UnityEngine;

namespace GameScene.ColorsObject.SideMoving
{
    public class SideMovingState : PlatfromMoverState
    {
        private Vector3 _startPos;
        private float _speed;
        private Vector3 _direction;
        private float _amplitude;

        public SideMovingState(Transform platform, Vector3 startPos, float speed, Vector3 direction, float amplitude)
            : base(platform)
        {
            _startPos = startPos;
            _speed = speed;
            _direction = direction;
            _amplitude = amplitude;
        }

        public override void Move()
        {
            // The step length is |direction| × speed × fixed step, e.g. a unit axis at speed 1.5
            // moves 0.03 per 0.02 s step.
            Platform.position += _direction * Time.fixedDeltaTime * _speed;
            if (!IsPositionInPossibleRange())
            {
                // The reversal happens after the step that crosses the bound, so the platform can
                // sit up to one step outside before the next step brings it back.
                _direction *= -1;
            }
        }

        private bool IsPositionInPossibleRange()
        {
            // Bounds are strict and both axes are tested. Motion along X alone keeps Z at the
            // start value, which passes only when amplitude is above zero; at zero the direction
            // flips on every step.
            return Platform.position.x > _startPos.x - _amplitude &&
                   Platform.position.x < _startPos.x + _amplitude &&
                   Platform.position.z > _startPos.z - _amplitude &&
                   Platform.position.z < _startPos.z + _amplitude;
        }
    }
}
