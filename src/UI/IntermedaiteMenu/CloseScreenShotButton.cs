/*
 * Closes the screenshot preview and brings back the intermediate menu. It hides the label, rim,
 * preview and level number, frees the preview texture, shows the score and the menu, and switches
 * the listed objects on or off.
 */
using GameScene.ScoreManaging;
using GameScene.Socials.ScreenshotScripts;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.IntermedaiteMenu
{
    public class CloseScreenShotButton : MonoBehaviour
    {
        public GameObject[] NeedActivate;
        public GameObject[] NeedDisActivate;

        public IntermediateMenu IntermediateMenu;

        public MeshRenderer ScreenShotDisplay;

        public MeshRenderer Rim;

        public ColoritoLabel ColoritoLabel;

        public LevelNumberDisplay2D NumberDisplay;

        public ScoreCenter ScoreCenter;

        public void OnClick()
        {
            ColoritoLabel.Hide();
            // Each capture creates a new preview texture, so destroying it here frees that texture
            // before the next capture.
            Destroy(ScreenShotDisplay.material.mainTexture);
            ScreenShotDisplay.enabled = false;
            Rim.enabled = false;
            for (int i = 0; i < NeedActivate.Length; i++)
            {
                NeedActivate[i].SetActive(true);
            }

            IntermediateMenu.Display();
            NumberDisplay.Hide();
            ScoreCenter.Show();
            for (int i = 0; i < NeedDisActivate.Length; i++)
            {
                NeedDisActivate[i].SetActive(false);
            }
        }
    }
}
