/*
 * Takes an in-game screenshot and shows it as a preview. OnClick hides the pause button and score
 * and requests a capture, moving the camera by CameraDeviation if the current coloring object
 * carries BigObjectTag. It also logs an analytics event. When the bytes arrive, DisplayScreenShot
 * loads them into a new texture on the preview renderer and crops it to a 9:16 slice. It then
 * shows the rim, label and level number, switches the listed UI objects and hides the intermediate
 * menu.
 */
using System.Collections.Generic;
using GameScene.ColorsObject;
using GameScene.ScoreManaging;
using GameScene.Socials.ScreenshotScripts;
using KHD;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.IntermedaiteMenu
{
    public class TakeScreenShotButton : MonoBehaviour
    {
        public Renderer ScreenShotDisplay;
        public Renderer Rim;
        public Renderer LableColorito;
        public GameObject PauseButton;
        public Vector3 CameraDeviation = new Vector3(0, 2, 1);

        public RectTransform ScreenShotRegion;

        private ScreenShotCamera _screenShotCamera;
        public GameObject[] NeedActivate;
        public GameObject[] NeedDisActivate;

        public IntermediateMenu IntermediateMenu;

        public ColoringManager ColoringManager;

        private AudioSource _audio;

        private ColoritoLabel _coloritoLabel;
        private LevelNumberDisplay2D _numberDisplay;

        public ScoreCenter ScoreCenter;

        void Awake()
        {
            _screenShotCamera = FindObjectOfType<ScreenShotCamera>();
            _audio = GetComponent<AudioSource>();
            _coloritoLabel = FindObjectOfType<ColoritoLabel>();
            _numberDisplay = FindObjectOfType<LevelNumberDisplay2D>();
        }

        public void OnClick()
        {
            if(!ScreenShotRegion.gameObject.activeSelf)
                ScreenShotRegion.gameObject.SetActive(true);
            _audio.Play();
            PauseButton.SetActive(false);
            var camDeviation = ColoringManager.ColoringObject.GetComponent<BigObjectTag>() != null ? CameraDeviation : Vector3.zero;
            ScoreCenter.Hide();
            _screenShotCamera.MakeScreenShot(camDeviation, DisplayScreenShot);
            // The logged level is CurrentLevel - 1, the same value the level number display shows.
            SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("MakeScreenshot",
                              new Dictionary<string, string>()
                                  {
                                    { "LvlNumber", (GameControlling.GameCenter.CurrentLevel - 1).ToString() }
                                  });
        }

        private void DisplayScreenShot(byte[] bytes)
        {
            ScreenShotDisplay.enabled = true;
            Rim.enabled = true;
            _coloritoLabel.Display();
            // LoadImage resizes the texture to the decoded image, so the starting size only has to
            // be valid.
            Texture2D screenShot = new Texture2D(Screen.width, Screen.height);
            screenShot.LoadImage(bytes);
            ScreenShotDisplay.material.mainTexture = screenShot;
            PrepareDisplay();

            SwitchUI();
            ScoreCenter.Show();
            _numberDisplay.Display();
        }

        private void PrepareDisplay()
        {
            Vector2 textureTiling = ScreenShotDisplay.material.GetTextureScale("_MainTex");

            // This is the width a 9:16 area would have at the current height. At 1440x1920 it is
            // 1080, so the X scale is 0.75 and the X offset is (1440 - 1080) / 2 / 1440 = 0.125,
            // which shows the middle three quarters.
            float correctedScreenWidth = Screen.height / 16f * 9f;

            float scaleXModifier = correctedScreenWidth / Screen.width;

            Vector2 newScale = new Vector2(scaleXModifier, textureTiling.y);

            ScreenShotDisplay.material.SetTextureScale("_MainTex", newScale);

            float newOffsetX = ((Screen.width - correctedScreenWidth)/2)/Screen.width;

            // Keeps the Y offset already set on the material.
            float oldOffsetY = ScreenShotDisplay.material.GetTextureOffset("_MainTex").y;

            ScreenShotDisplay.material.SetTextureOffset("_MainTex", new Vector2(newOffsetX, oldOffsetY));
        }

        void SwitchUI()
        {
            
            for (int i = 0; i < NeedActivate.Length; i++)
            {
                NeedActivate[i].SetActive(true);
            }
            for (int i = 0; i < NeedDisActivate.Length; i++)
            {
                NeedDisActivate[i].SetActive(false);
            }
            IntermediateMenu.Hide();
        }
    }
}
