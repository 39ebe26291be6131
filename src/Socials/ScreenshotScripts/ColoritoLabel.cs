/*
 * Shows the renderer with the next texture from Labels on each Display call, cycling through them
 * in order, and Hide turns it off again.
 */
using UnityEngine;

namespace GameScene.Socials.ScreenshotScripts
{
    public class ColoritoLabel : MonoBehaviour
    {
        public Texture2D[] Labels;
        public Renderer Renderer;

        private int _labelIndex;

        public void Display()
        {
            Renderer.enabled = true;
            Renderer.material.mainTexture = Labels[_labelIndex];
            // After the last label the index wraps back to 0.
            _labelIndex = _labelIndex + 1 == Labels.Length? 0 : _labelIndex + 1;
        }

        public void Hide()
        {
            Renderer.enabled = false;
        }
    }
}
