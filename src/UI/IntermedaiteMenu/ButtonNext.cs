/*
 * Hides the intermediate menu and asks the game center for the next coloring object, using the
 * first instance of each that Awake finds in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GameScene.GameControlling;

namespace GameScene.UI.IntermedaiteMenu
{
    public class ButtonNext : MonoBehaviour
    {
        private GameCenter _gameCenter;
        private IntermediateMenu _intermediateMenu;

        private void Awake()
        {
            _gameCenter = FindObjectOfType<GameCenter>();
            _intermediateMenu = FindObjectOfType<IntermediateMenu>();
        }

        public void OnClick()
        {
            _intermediateMenu.Hide();
            _gameCenter.GetNextColorObject();
        }
    }
}
