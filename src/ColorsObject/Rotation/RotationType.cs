namespace GameScene.ColorsObject.Rotation
{
    /// <summary>
    /// Unilateral keeps one direction; Bilateral switches direction at intervals.
    /// </summary>
    public enum RotationType
    {
        Unilateral,
        Bilateral
    }
}
