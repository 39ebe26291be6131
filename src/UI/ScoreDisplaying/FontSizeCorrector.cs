/*
 * Scales a Text by screen height and pins it to the top-left corner, padded by fractions of the
 * screen size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.ScoreDisplaying
{
    public class FontSizeCorrector : MonoBehaviour
    {
        public Text Text;
        public float ExampleScreenHeight = 740;
        public float AccordantTextScale = 0.6f;
        [Range(-0.05f, 0.05f)]
        public float VerticalPad = 0.01f;
        [Range(-0.05f, 0.05f)]
        public float HorizontalPad = 0.01f;

        private void Start()
        {
            // Example: a screen 1480 px high gives 1480 / 740 * 0.6 = 1.2.
            float modifier = Screen.height / ExampleScreenHeight * AccordantTextScale;
            Text.rectTransform.localScale = new Vector2(modifier, modifier);

            // Turns the fractions into pixels in place, so Start must run only once; 0.01 of a
            // 1080 px width is 10.8 px.
            HorizontalPad *= Screen.width;
            VerticalPad *= Screen.height;

            Text.rectTransform.position = new Vector2(
                Text.rectTransform.sizeDelta.x / 2 * modifier + HorizontalPad,
                Screen.height - Text.rectTransform.sizeDelta.y / 2 * modifier - VerticalPad);
        }
    }
}
