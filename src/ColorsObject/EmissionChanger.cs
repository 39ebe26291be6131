/*
 * Blinks a renderer's emission colour. Init stores the renderer and looks up the emission for a
 * GameColor. ChangeEmission records the renderer's current emission and arms Update. Update then
 * eases toward that emission, back to the recorded start, and stops.
 */
using GameScene.ColorsObject;
using System.Linq;
using UnityEngine;

namespace GameScene.ColorsObject
{
    public class EmissionChanger : MonoBehaviour
    {
        public Color _emission;

        private int CircleCount = 1;
        private float Speed = 14;

        private Renderer _rend;
        private bool _make = false;
        private Color _targetEmission;
        private Color _startEmission;
        private int _blickCount;
        private Color _prevEmission;

        public void Init(GameColor col, Renderer rend)
        {
            _rend = rend;
            // First throws if no ColorsContainer entry has this GameColor.
            _emission = ColorsContainer.Instance.Colors.First(x => x.GameColor == col).Emission;
        }

        public void ChangeEmission()
        {
            _startEmission = _rend.material.GetColor("_EmissionColor");
            _targetEmission = _emission;
            _prevEmission = _startEmission;
            _make = true;
            _blickCount = 0;
        }

        private void Update()
        {
            if (!_make) return;

            // A target counts as reached when every channel is within 0.01, because the easing
            // never lands exactly.
            if (IsColorsIdentity(_prevEmission, _targetEmission))
                SwitchTargetColor();

            // The fraction is Speed × deltaTime, e.g. 14 × 0.016 ≈ 0.22, so each frame covers
            // about a fifth of the remaining gap.
            Color tempColor = Color.Lerp(_prevEmission, _targetEmission, Speed * Time.deltaTime);

            _rend.material.SetColor("_EmissionColor", tempColor);

            _prevEmission = tempColor;
        }

        private void SwitchTargetColor()
        {
            _targetEmission = _startEmission;
            _blickCount++;
            // With CircleCount 1, the first switch comes on reaching the emission and the second
            // on reaching the start colour, so one out-and-back blink ends the effect.
            if (_blickCount == CircleCount * 2) _make = false;
        }

        private bool IsColorsIdentity(Color c1, Color c2)
        {
            return Mathf.Abs(c1.a - c2.a) <= 0.01f && Mathf.Abs(c1.b - c2.b) <= 0.01f && Mathf.Abs(c1.g - c2.g) <= 0.01f && Mathf.Abs(c1.r - c2.r) <= 0.01f;
        }

    }
}
