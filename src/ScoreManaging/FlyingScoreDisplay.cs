/*
 * Shows a plus or minus sign at the screen point of a world position, drifts it upward and
 * destroys its object after ShowingTime seconds. Init must come before Show, since it parents the
 * object to the canvas and fixes the speed, and Update does nothing until Show has run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.ScoreManaging
{
    public class FlyingScoreDisplay : MonoBehaviour
    {
        public Image Sign;
        public Sprite SignPlus;
        public Sprite SignMinus;

        /// <summary>
        /// Upward speed as a percentage of screen height per second.
        /// </summary>
        public float ScreenPercentSpeed = 18;
        public float ShowingTime = 1.5f;

        private float _speed;
        private bool _show;
        private float _timer;
        private Transform _transf;

        public void Init(Canvas canvas)
        {
            // Passing false keeps the prefab's local layout instead of its world position.
            transform.SetParent(canvas.transform, false);
            // Example: a 1920-pixel screen at 18 percent gives 345.6 pixels per second.
            _speed = Screen.height * ScreenPercentSpeed / 100f;
        }

        public void Show(int score, Vector3 worldPosit)
        {
            // Zero counts as a loss and gets the minus sprite.
            Sign.sprite = score > 0 ? SignPlus : SignMinus;
            _show = true;
            _timer = ShowingTime;
            _transf = transform;

            var screenPoint = Camera.main.WorldToScreenPoint(worldPosit);
            _transf.position = screenPoint;
        }

        private void Update()
        {
            if (!_show) return;

            _transf.position += new Vector3(0, _speed*Time.deltaTime);
            _timer -= Time.deltaTime;

            if (_timer <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
