/*
 * Base for platform motion states. The constructor stores the moved transform, a speed and an end
 * point, and looks up the DeliveryPlatform on that transform. Subclasses advance in FixedUpdate
 * and report completion through OnDone. StayState does nothing each step.
 */
using System;
using UnityEngine;

namespace GameScene.ColorsObject.Delivery
{
    public abstract class PlatformState
    {
        public abstract void FixedUpdate();

        public event Action Done;

        protected Transform Transform;
        protected float Speed;
        protected Vector3 EndPoint;
        protected DeliveryPlatform Target;

        protected PlatformState(Transform transf, float speed, Vector3 endPoint)
        {
            this.Transform = transf;
            this.Speed = speed;
            this.EndPoint = endPoint;

            // Unity's GetComponent returns null here if the transform has no DeliveryPlatform.
            Target = transf.GetComponent<DeliveryPlatform>();
        }

        protected virtual void OnDone()
        {
            // The null check skips raising when there are no subscribers, since invoking a null
            // event throws.
            if (Done != null)
                Done();
        }
    }

    public class StayState : PlatformState
    {
        public StayState (Transform transf, float speed, Vector3 endPoint)
            : base(transf, speed, endPoint) { }

        public override void FixedUpdate() { }
    }
}
