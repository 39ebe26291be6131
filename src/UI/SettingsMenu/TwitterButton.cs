/*
 * Opens a fixed Twitter page URL through Application.OpenURL when clicked.
 */
using UnityEngine;

namespace GameScene.UI.SettingsMenu
{
    public class TwitterButton : MonoBehaviour
    {
        public PageLoader PageLoader;

        public void OnClick()
        {
            Application.OpenURL("https://twitter.com/examplestudio");
        }
    }
}
