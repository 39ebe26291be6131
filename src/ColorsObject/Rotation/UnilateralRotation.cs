/*
 * Rotation state that turns the target about Y in one fixed direction, adding direction × speed ×
 * fixed step degrees on each Rotate call.
 */
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public class UnilateralRotation : RotationState
    {
        public UnilateralRotation(Transform target, RotationDirection direction, SpeedState speedState)
            : base(target, speedState)
        {
            Direction = direction;
        }

        public override void Rotate()
        {
            Target.eulerAngles += new Vector3(0, (int)Direction * GetSpeed() * Time.fixedDeltaTime, 0);
        }


    }
}
