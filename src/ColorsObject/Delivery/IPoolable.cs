namespace GameScene.ColorsObject.Delivery
{
    /// <summary>
    /// An object kept in a pool; Reset returns it to its starting state for reuse.
    /// </summary>
    public interface IPoolable
    {
        void Reset();
    }
}
