namespace GameScene.ColorsObject
{
    /// <summary>
    /// Paint state of a part: PaintedJustNow marks a hit not yet handled by its object.
    /// </summary>
    public enum PartState
    {
        NonColored,
        PaintedJustNow,
        Painted
    }
}
