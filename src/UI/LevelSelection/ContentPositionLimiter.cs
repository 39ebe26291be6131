/*
 * After each frame's updates, clamps the world Y of Content between _minY and _maxY and leaves X
 * and Z alone; Init sets the bounds.
 */
using UnityEngine;

namespace GameScene.UI.LevelSelection
{
    public class ContentPositionLimiter : MonoBehaviour
    {
        public RectTransform Content;
        public float _minY;
        public float _maxY;

        public void Init(float min, float max)
        {
            _minY = min;
            _maxY = max;
        }

        void LateUpdate()
        {
            // Only one bound applies per frame, and the max check runs first.
            if (Content.position.y > _maxY)
                Content.position = new Vector3(Content.position.x,
                                                    _maxY,
                                                    Content.position.z);
            else if (Content.position.y < _minY)
                Content.position = new Vector3(Content.position.x,
                                                    _minY,
                                                    Content.position.z);
        }
    }
}
