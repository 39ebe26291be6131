using System;
using UnityEngine;

namespace GameScene.ColorsObject
{
    /// <summary>
    /// Inspector entry: the material painted for one game colour.
    /// </summary>
    [Serializable]
    public class GameColorMaterial
    {
        public GameColor GameColor;
        public Material Material;
    }
}
