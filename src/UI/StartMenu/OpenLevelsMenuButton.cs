/*
 * Shows the levels menu and hides the start menu, activating before deactivating.
 */
using UnityEngine;

namespace GameScene.UI.StartMenu
{
    public class OpenLevelsMenuButton : MonoBehaviour
    {
        public GameObject StartMenu;
        public GameObject LevelsMenu;

        public void OnClick()
        {
            LevelsMenu.SetActive(true);
            StartMenu.SetActive(false);
        }
    }
}
