/*
 * Captures a centred vertical strip of the screen, writes it as a PNG to the persistent data
 * folder and opens the native share dialog with a fixed message. The score is hidden during the
 * capture and shown again afterwards.
 */
using System.Collections;
using System.IO;
using GameScene.ScoreManaging;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.IntermedaiteMenu
{
    public class ShareScreenShotButton : MonoBehaviour
    {
        public MeshRenderer ScreenShotDisplay;

        public float FromUpperBorder = 20;
        public float FromLowerBorder = 40;

        public float AspectRatio = 0.6f;

        NativeShare _nativeShare;

        public ScoreCenter ScoreCenter;

        void Awake()
        {
            _nativeShare = GetComponent<NativeShare>();
            
        }

        public void OnClick()
        {
            StartCoroutine(TakeScreenShot());
        }

        IEnumerator TakeScreenShot()
        {
            // The border values are percentages of screen height. With a height of 1920 and
            // borders of 40 and 20, the strip starts 768 px up and is 1920 - 1152 = 768 px tall,
            // and 460 px wide at a ratio of 0.6.
            float startPosY = FromLowerBorder / 100 * Screen.height; 
            int height = (int) (Screen.height - (FromLowerBorder + FromUpperBorder)/100 * Screen.height);
            int width = (int) (height*AspectRatio);
            float startX = (Screen.width - width) / 2f;
            ScoreCenter.Hide();
            // ReadPixels needs the finished frame without the score, so the read waits for the end
            // of the frame.
            yield return new WaitForEndOfFrame();
            
            Texture2D sharedPart = new Texture2D(width, height);
            sharedPart.ReadPixels(new Rect(startX, startPosY, width, height),0,0); 
            
            var bytes = sharedPart.EncodeToPNG();
            Destroy(sharedPart);
            string filename = "ScreenShot.png";
            Debug.Log(Application.persistentDataPath + "/" + filename);
            File.WriteAllBytes(Application.persistentDataPath + "/" + filename, bytes);
            _nativeShare.ShareScreenshotWithText("OMG I am addicted #colorito! You gotta try it! colorito.example @callazo");
            ScoreCenter.Show();
        }
    }
}
