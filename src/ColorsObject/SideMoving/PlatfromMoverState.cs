/*
 * Base for platform movement strategies; it holds the moved transform, and subclasses advance it
 * one physics step in Move.
 */
using UnityEngine;

namespace GameScene.ColorsObject.SideMoving
{
    public abstract class PlatfromMoverState
    {
        protected Transform Platform;

        protected PlatfromMoverState(Transform platform)
        {
            Platform = platform;
        }
        public abstract void Move();
    }
}
