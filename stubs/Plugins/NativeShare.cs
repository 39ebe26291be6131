// Stand-in for the NativeShare plugin: instead of opening the device's share sheet it prints what it would share.
using System.IO;
using UnityEngine;

/// <summary>
/// Share button component; shares the screenshot the caller has just saved.
/// </summary>
public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithText(string text)
    {
        string path = Application.persistentDataPath + "/ScreenShot.png";
        if (!File.Exists(path))
        {
            Debug.Log("Share: \"" + text + "\", but there is no screenshot at " + path);
            return;
        }

        byte[] image = File.ReadAllBytes(path);
        Debug.Log("Share: \"" + text + "\" with " + path + " (" + image.Length + " bytes)");
    }
}
