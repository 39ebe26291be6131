namespace GameScene.UI.LevelSelection
{
    /// <summary>
    /// Whether a level icon can be played.
    /// </summary>
    public enum LevelState
    {
        Open,
        Close
    }
}
