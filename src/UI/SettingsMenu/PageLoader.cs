/*
 * Tries a link meant for an installed app, waits one second, and opens the browser link only if
 * the application was not paused in between, treating a pause as the app link having opened.
 */
using System.Collections;
using UnityEngine;

namespace GameScene.UI.SettingsMenu
{
    public class PageLoader : MonoBehaviour
    {
        private bool leftApp;

        public void LoadPage(string linkForApp, string linkForBrowser)
        {
            StartCoroutine(OpenPage(linkForApp, linkForBrowser));
        }

        private IEnumerator OpenPage(string linkForApp, string linkForBrowser)
        {
            // Cleared before each attempt so a pause from an earlier attempt does not count.
            leftApp = false;
            Application.OpenURL(linkForApp);
            yield return new WaitForSeconds(1f);

            if (leftApp)
            {
                leftApp = false;
                yield break;
            }
            else { Application.OpenURL(linkForBrowser); }
        }

        private void OnApplicationPause()
        {
            leftApp = true;
        }
    }
}
