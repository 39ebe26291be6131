using System;
using UnityEngine;

namespace GameScene.ColorsObject
{
    /// <summary>
    /// Inspector entry: the display and emission colours of one game colour.
    /// </summary>
    [Serializable]
    public class ColorInfo
    {
        public GameColor GameColor;
        public Color MainColor;
        public Color Emission;
    }
}
