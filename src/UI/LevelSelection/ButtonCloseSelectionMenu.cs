/*
 * Returns from level selection to the start menu by activating one panel and deactivating the
 * other.
 */
using UnityEngine;

namespace GameScene.UI.LevelSelection
{
    public class ButtonCloseSelectionMenu : MonoBehaviour
    {
        public GameObject StartMenu; 
        public GameObject SelectionMenu;


        public void OnClick()
        {
            StartMenu.SetActive(true);
            SelectionMenu.SetActive(false);
        }
    }
}
