/*
 * Speed state that returns the speed given at construction on every call; subclasses can read
 * Speed.
 */
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public class PermanentSpeed : SpeedState
    {
        protected float Speed;

        public PermanentSpeed(float stableSpeed)
        {
            Speed = stableSpeed;
        }

        public override float GetSpeed()
        {
            return Speed;
        }
    }
}
