/*
 * Steps the selected level by ChangeValue (default -1) through SettingsLevelDisplay, which updates
 * the label and GameCenter.CurrentLevel.
 */
using UnityEngine;
using GameScene.GameControlling;

namespace GameScene.UI.SettingsMenu
{
    public class ChangeLevel : MonoBehaviour
    {
        private SettingsLevelDisplay _levelSettings;
        public int ChangeValue = -1;

        private void Awake()
        {
            _levelSettings = FindObjectOfType<SettingsLevelDisplay>();
        }

        public void OnClick()
        {
            if (IsSetLevelInPossibleRange())
            {
                _levelSettings.SelectedLevel = GameCenter.CurrentLevel + ChangeValue;
            }
        }

        private bool IsSetLevelInPossibleRange()
        {
            // Only a lower bound of 1 is checked: at level 1 a -1 step gives 0 and is ignored.
            return GameCenter.CurrentLevel + ChangeValue >= 1;
        }
    }
}
