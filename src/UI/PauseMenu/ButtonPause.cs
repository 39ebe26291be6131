/*
 * Opens the pause menu: hides the between-levels menu if it is showing, activates PauseMenu (whose
 * OnEnable freezes time) and hides this button.
 */
using UnityEngine;

namespace GameScene.UI.PauseMenu
{
    public class ButtonPause : MonoBehaviour
    {
        public GameObject PauseMenu;
        public GameObject MenuBtwLevels;

        public void OnClick()
        {
            if (MenuBtwLevels.activeSelf)
            {
                MenuBtwLevels.SetActive(false);
            }
            PauseMenu.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
