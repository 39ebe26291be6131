/*
 * On each enable, shows the Message sprite of the first AlleviationTexts entry that matches the
 * checker's next alleviation; First throws if no entry matches.
 */
using System.Linq;
using System.Collections.Generic;
using GameScene.GameControlling;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.AdUI
{
    public class AlleviateMenu : MonoBehaviour
    {
        public List<AlleviationText> AlleviationTexts;
        public Image Display;
        public AlleviationChecker AlleviationChecker;

        private void OnEnable()
        {
            Display.sprite = AlleviationTexts.First(x => x.Alleviation 
                == AlleviationChecker.GetNextAlleviation()).Message;
        }
    }
}
