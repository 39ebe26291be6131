/*
 * Cycles through Colors every SwitchRate seconds and eases all color and emission targets toward
 * the current one each frame.
 */
using UnityEngine;

namespace GameScene.UI
{
    public class SmoothColorChanger : MonoBehaviour
    {
        public Renderer[] ColorTargets;
        public Renderer[] EmissionTargets;

        public float ChangingSpeed = 1;
        public float SwitchRate = 1;

        public Color[] Colors;
        private int _nextColor;

        private float _timer;

        private void Update()
        {
            _timer -= Time.deltaTime;
            // _timer starts at 0, so the first frame already advances to index 1; three colors
            // cycle 1, 2, 0.
            if (_timer < 0)
            {
                _timer = SwitchRate;
                _nextColor = _nextColor + 1 < Colors.Length ? _nextColor + 1 : 0;
            }

            // Reads the current color from the first color target, so one must exist; each frame
            // closes deltaTime * ChangingSpeed of the gap, for example 1.6% at 60 fps and speed 1.
            Color currentColor = ColorTargets[0].material.color;
            Color newColor = Color.Lerp(currentColor, Colors[_nextColor], Time.deltaTime * ChangingSpeed);

            for (int i = 0; i < ColorTargets.Length; i++)
            {
                ColorTargets[i].material.color = newColor;
            }
            for (int i = 0; i < EmissionTargets.Length; i++)
            {
                EmissionTargets[i].material.SetColor("_EmissionColor", newColor);
            }
        }
    }
}
