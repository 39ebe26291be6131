namespace GameScene.ColorsObject.SideMoving
{
    /// <summary>
    /// Axis of side movement.
    /// </summary>
    public enum MoveAxis
    {
        Horisonral,
        Vertical
    }
}
