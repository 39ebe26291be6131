/*
 * Inspector data for side movement: an axis, a speed and an amplitude.
 */
using UnityEngine;

namespace GameScene.ColorsObject.SideMoving
{
    public class SideMovingInfo : MonoBehaviour
    {
        public MoveAxis MoveAxis;
        public float Speed = 1.5f;
        public float Amplituide = 1.5f;
    }
}
