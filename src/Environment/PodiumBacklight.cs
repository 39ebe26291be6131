/*
 * Fades the emission of several renderers toward a target colour. Start reads the current emission
 * from the first renderer and subscribes to the scene Weapon's Recharged event. That event sets
 * the target to the new bullet's material colour. A full paint of TargetObject sets the target
 * back to DefaultColor. Update lerps all renderers each frame until every channel is within
 * MaxDeltaColor.
 */
using GameScene.ColorsObject;
using GameScene.GameControlling;
using GameScene.WeaponScripts;
using UnityEngine;

namespace GameScene.Environment
{
    public class PodiumBacklight : MonoBehaviour
    {
        public float ChangeSpeed = 1f;
        [Range(0.0001f, 0.001f)]
        public float MaxDeltaColor = 0.0001f;
        public Color DefaultColor;

        private ColoringObject _targetObject;

        public Renderer[] _renderer;
        private Color _nextColor;
        private Color _currentColor;
        private bool _change = false;

        public ColoringObject TargetObject
        {
            get { return _targetObject; }
            set
            {
                // Unsubscribing from the previous object means only the current target can reset
                // the light; the new value must be non-null for the subscribe.
                if (_targetObject != null)
                    _targetObject.PaintedFull -= OnTargetPaintedFull;

                _targetObject = value;

                _targetObject.PaintedFull += OnTargetPaintedFull;
            }
        }

        private void Start()
        {
            // Only the first renderer's emission seeds the fade; all renderers then get the same
            // colour.
            _currentColor = _renderer[0].material.GetColor("_EmissionColor");
            // A Weapon must exist in the scene at Start, or FindObjectOfType returns null.
            FindObjectOfType<Weapon>().Recharged += OnWeaponRecharged;
        }


        private void OnWeaponRecharged(Bullet bullet)
        {
            ChangeBackLight(bullet.GetComponent<Renderer>().material.color);
        }

        private void ChangeBackLight(Color nextColor)
        {
            // A new colour mid-fade just retargets; the fade continues from the current colour.
            this._nextColor = nextColor;
            _change = true;
        }

        private void Update()
        {
            if (!_change) return;

            // With ChangeSpeed 1 at 60 fps, each frame closes about 1/60 of the gap, so a
            // full-range channel needs roughly nine seconds to come within 0.0001.
            Color tempColor = Color.Lerp(_currentColor, _nextColor, ChangeSpeed * Time.deltaTime);

            for (int i = 0; i < _renderer.Length; i++)
            {
                _renderer[i].material.SetColor("_EmissionColor", tempColor);
            }

            _currentColor = tempColor;

            // The tolerance is tiny, so the fade ends only when the colours match to about a
            // ten-thousandth per channel.
            if (IsColorsEquals(_currentColor, _nextColor))
                _change = false;
        }

        private bool IsColorsEquals(Color color1, Color color2)
        {
            var result = color1 - color2;
            return Mathf.Abs(result.r) < MaxDeltaColor && Mathf.Abs(result.g) < MaxDeltaColor && Mathf.Abs(result.b) < MaxDeltaColor && Mathf.Abs(result.a) < MaxDeltaColor;
        }

        private void OnTargetPaintedFull(ColoringObject target)
        {
            ChangeBackLight(DefaultColor);
        }
    }
}
