/*
 * Moves a platform by running a swappable PlatfromMoverState each physics step. Init records the
 * start position, axis vector, speed and amplitude. StartMove begins back-and-forth travel,
 * StopMove freezes the platform in place, and ReturnOnStart eases it back to the recorded start at
 * triple speed. Init must run before the other calls.
 */
using UnityEngine;

namespace GameScene.ColorsObject.SideMoving
{
    public class PlatformMover : MonoBehaviour
    {
        private float _speed = 1;

        private Vector3 _vectorSpeed;
        private Vector3 _startPos;
        private float _amplitude = 2;
        private Transform _transform;

        private PlatfromMoverState _state;

        public void Init(float speed, Vector3 axis, float amplitude)
        {

            _transform = this.transform;
            _startPos = _transform.position;
            // The axis is used as the velocity direction, so its length also scales the speed.
            _vectorSpeed = axis;
            _speed = speed;
            _amplitude = amplitude;
        }

        public void StartMove()
        {
            _state = new SideMovingState(this.transform, _startPos, _speed, _vectorSpeed, _amplitude);
        }

        public void StopMove()
        {
            _state = null;
        }

        private void FixedUpdate()
        {
            if (_state != null)
                _state.Move();
        }

        public void ReturnOnStart()
        {
            _state = new ReturnToStart(this.transform, _startPos, _speed * 3);
        }
    }
}
