/*
 * Opens a fixed Facebook page URL through Application.OpenURL when clicked.
 */
using UnityEngine;

namespace GameScene.UI.SettingsMenu
{
    public class FacebookButton : MonoBehaviour
    {
        public PageLoader PageLoader;

        public void OnClick()
        {
            Application.OpenURL("https://www.facebook.com/examplestudio");
        }
    }
}
