/*
 * Leaves the alleviation menu and starts play. It tells the menu callbacks to run the game,
 * switches the listed objects on or off, asks the game center for the coloring object and hides
 * the menu.
 */
using GameScene.GameControlling;
using UnityEngine;

namespace GameScene.UI.AdUI
{
    public class SkipButton : MonoBehaviour
    {
        public GameObject[] NeedActivate;
        public GameObject[] NeedDisActivate;

        private GameObject _alleviateMenu;
        private GameCenter _gameCenter;
        private AlleviationMenuCallbacks _alleviationMenu;

        /// <summary>
        /// Looks up the first GameCenter and AlleviationMenuCallbacks in the scene once.
        /// </summary>
        void Awake()
        {
            _gameCenter = FindObjectOfType<GameCenter>();
            // The menu to close is this button's parent object.
            _alleviateMenu = transform.parent.gameObject;
            _alleviationMenu = FindObjectOfType<AlleviationMenuCallbacks>();
        }

        public void OnClick()
        {
            _alleviationMenu.RunGame();

            for (int i = 0; i < NeedActivate.Length; i++)
            {
                NeedActivate[i].SetActive(true);
            }
            for (int i = 0; i < NeedDisActivate.Length; i++)
            {
                NeedDisActivate[i].SetActive(false);
            }
            _gameCenter.GetColoringObject();
            _alleviateMenu.SetActive(false);
        }
    }
}
