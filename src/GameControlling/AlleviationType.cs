namespace GameScene.GameControlling
{
    /// <summary>
    /// Alleviation steps in the order they are offered; AlleviationChecker relies on the values
    /// being consecutive.
    /// </summary>
    public enum AlleviationType
    {
        None,
        FirstDegree,
        SkipLevel
    }
}
