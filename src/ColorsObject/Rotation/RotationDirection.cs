namespace GameScene.ColorsObject.Rotation
{
    /// <summary>
    /// Cast to int as the sign of the rotation step, so the values must stay +1 and -1.
    /// </summary>
    public enum RotationDirection
    {
        Clockwise = 1,
        Counterclockwise = -1
    }
}
