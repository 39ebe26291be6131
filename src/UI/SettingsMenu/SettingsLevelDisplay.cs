/*
 * Shows the current level as Header plus the number; SelectedLevel reads and writes
 * GameCenter.CurrentLevel and refreshes the label on each write, with no range check.
 */
using UnityEngine;
using UnityEngine.UI;
using GameScene.GameControlling;

namespace GameScene.UI.SettingsMenu
{
    public class SettingsLevelDisplay : MonoBehaviour
    {
        public Text DisplayLevel;

        public string Header = "Level ";

        public int SelectedLevel
        {
            get { return GameCenter.CurrentLevel; }
            set
            {
                DisplayLevel.text = Header + value;
                GameCenter.CurrentLevel = value;
            }
        }

        private void Awake()
        {
            DisplayLevel.text = Header + GameCenter.CurrentLevel;
        }
    }
}
