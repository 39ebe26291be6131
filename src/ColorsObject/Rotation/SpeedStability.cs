namespace GameScene.ColorsObject.Rotation
{
    /// <summary>
    /// Permanent keeps a steady speed; the others change it smoothly or in quick switches.
    /// </summary>
    public enum SpeedStability
    {
        Permanent,
        SmoothChanging,
        QuickChanging
    }
}
