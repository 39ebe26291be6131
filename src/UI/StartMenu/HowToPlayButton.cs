/*
 * Activates the how-to-play panel, fires its Display animation trigger, then hides the start menu.
 */
using UnityEngine;

namespace GameScene.UI.StartMenu
{
    public class HowToPlayButton : MonoBehaviour
    {
        public GameObject StartMenu;
        public GameObject HowToPlayPanel;
        public HowToPlayMenu HowToPlayMenu;

        public void OnClick()
        {
            HowToPlayPanel.SetActive(true);
            HowToPlayMenu.Display();
            StartMenu.SetActive(false);
        }
    }
}
