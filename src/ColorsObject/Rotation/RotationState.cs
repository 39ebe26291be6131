/*
 * Base for rotation strategies. It holds the rotated transform, the public Direction and a
 * SpeedState. GetSpeed delegates to the speed state, and subclasses apply the turn in Rotate.
 */
using GameScene.GameControlling;
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public abstract class RotationState
    {
        public RotationDirection Direction;

        protected SpeedState SpeedState;
        protected Transform Target;

        protected RotationState(Transform target, SpeedState speedState)
        {
            Target = target;
            this.SpeedState = speedState;
        }

        /// <summary>
        /// Each call may advance a stateful speed source.
        /// </summary>
        public float GetSpeed()
        {
            return SpeedState.GetSpeed();
        }

        public abstract void Rotate();
    }
}
