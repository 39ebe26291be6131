namespace GameScene.ColorsObject
{
    /// <summary>
    /// Paint colours. MaterialsContainer.ColorMaterials is indexed by (int)color, so it lists
    /// them in this order.
    /// </summary>
    public enum GameColor
    {
        Red,
        Green,
        Blue,
        Yellow
    }
}
