using UnityEngine;

namespace GameScene.ColorsObject.SideMoving
{
    public class ReturnToStart : PlatfromMoverState
    {
        private Vector3 _startPos;
        private float _speed;
        private bool _done = false;

        public ReturnToStart(Transform platform, Vector3 startPosition, float speed)
            : base(platform)
        {
            _startPos = startPosition;
            _speed = speed;
        }

        public override void Move()
        {
            if (_done) return;
            // Lerp with a fixed fraction eases toward the point and never gets there exactly, so
            // the 0.005 distance test ends the motion.
            Platform.position = Vector3.Lerp(Platform.position, _startPos, _speed * Time.fixedDeltaTime);
            if (Vector3.Distance(Platform.position, _startPos) < 0.005f)
            {
                _done = true;
            }
        }
    }
}
