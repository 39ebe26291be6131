/*
 * Opens the game's store page on iOS or Android; empty link fields get a default URL in Start, and
 * on any other platform a click does nothing.
 */
using UnityEngine;

public class ButtonStar : MonoBehaviour
{
    public string appleStoreLink;
    public string googleStoreLink;

    void Start()
    {
        // Fallbacks apply only when the Inspector left a field empty, so a filled-in link always
        // wins.
        if (appleStoreLink.Length == 0)
        {
            appleStoreLink = "https://itunes.apple.com/us/app/colorito/idYOUR_APP_ID?ls=1&mt=8";
        }
        if (googleStoreLink.Length == 0)
        {
            googleStoreLink = "https://play.google.com/store/apps";
        }
    }
    public void OpenStoreAppPage()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(appleStoreLink);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(googleStoreLink);
        }
    }
}
