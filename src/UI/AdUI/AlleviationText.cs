using System;
using GameScene.GameControlling;
using UnityEngine;

namespace GameScene.UI.AdUI
{
    /// <summary>
    /// Inspector entry: the message sprite shown for one alleviation.
    /// </summary>
    [Serializable]
    public class AlleviationText
    {
        public AlleviationType Alleviation;
        public Sprite Message;
    }
}
