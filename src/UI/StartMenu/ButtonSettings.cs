/*
 * Shows the settings menu and hides the start menu, activating before deactivating.
 */
using UnityEngine;

namespace GameScene.UI.StartMenu
{
    public class ButtonSettings : MonoBehaviour
    {
        public GameObject StartMenu;
        public GameObject SettingsMenu;

        public void OnClick()
        {
            SettingsMenu.SetActive(true);
            StartMenu.SetActive(false);
        }
    }
}
