/*
 * Abstract source of a rotation speed, queried once per rotation step; implementations may change
 * on each query.
 */
namespace GameScene.ColorsObject.Rotation
{
    public abstract class SpeedState
    {
        public abstract float GetSpeed();
    }
}
