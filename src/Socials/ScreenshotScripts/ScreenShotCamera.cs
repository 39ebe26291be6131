/*
 * Renders one frame from Camera into an offscreen texture and hands it to a callback as JPG bytes.
 * MakeScreenShot only records the request. The capture runs on the next LateUpdate, with the
 * camera moved by the given deviation during the render.
 */
using System;
using UnityEngine;

namespace GameScene.Socials.ScreenshotScripts
{
    [RequireComponent(typeof(Camera))]
    public class ScreenShotCamera : MonoBehaviour
    {
        private const string ScreenShotName = "ScreenShot.png";

        public Camera Camera;

        private Action<byte[]> _callback;

        private Vector3 _camDeviation;

        public string Path
        {
            get { return Application.persistentDataPath + '/' 
                + ScreenShotName; }
        }

        private bool _make;

        public void MakeScreenShot(Vector3 cameraDeviation, Action<byte[]> callback = null)
        {
            _camDeviation = cameraDeviation;
            _callback = callback;
            _make = true;
        }

        private void LateUpdate()
        {
            if(!_make)
                return;
            // The offset is added before rendering and subtracted afterwards, so the camera ends
            // where it started.
            Camera.transform.localPosition += _camDeviation;
            int resWidth = Screen.width;
            int resHeight = Screen.height;
            RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
            Camera.targetTexture = rt;
            Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
            Camera.Render();
            // ReadPixels reads from the active render texture, so rt must be active before the
            // read.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
            Camera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            Camera.transform.localPosition -= _camDeviation;
            var bytes = screenShot.EncodeToJPG();
            Destroy(screenShot);
            _make = false;
            if (_callback != null)
                _callback(bytes); 
        }
    }
}
