/*
 * Makes a renderer blink between its current colour and the main colour of its GameColor.
 * ChangeColor records the texture and colour, removes the texture and starts the blink. Update
 * then eases the material colour toward the target each frame and flips the target when every
 * channel is within 0.01 of it.
 */
using UnityEngine;
using System.Linq;

namespace GameScene.ColorsObject{
	public class ColorChanger : MonoBehaviour {

		public Color _color;
		public int CircleCount = 1;

		private Renderer _rend;
		private bool _make;

		private Color _targetColor;
		private Color _startColor;
		private float Speed = 16.5f;

		private int _blickCount;

		private Texture _texture;

		public void Init(GameColor col,Renderer rend)
		{
			_rend = rend;
			// First throws if ColorsContainer has no entry for this colour.
			_color = ColorsContainer.Instance.Colors.First(x => x.GameColor == col).MainColor;

		}

		public void ChangeColor()
		{
			_texture = _rend.material.mainTexture;
			_startColor = _rend.material.color;

			_rend.material.mainTexture = null;

			_targetColor = _color;
			_make = true;

			_blickCount = 0;
		}

		void Update()
		{
			if (!_make) { return; }

			if (IsColorsIdentity(_rend.material.color, _targetColor))
			{
				SwitchTargetColor();
				_rend.material.mainTexture = _texture;
			}
			_rend.material.color = Color.Lerp(_rend.material.color, _targetColor, Speed * Time.deltaTime);
		}

		private void SwitchTargetColor()
		{
			_blickCount++;
			// With CircleCount 1, reaching the game colour makes the count 1 and aims back at the
			// start colour. Reaching the start colour makes it 2, which equals 1 * 2 and ends the
			// blink. The texture saved by ChangeColor comes back at the first arrival.
			if (_blickCount == CircleCount * 2) { _make = false; return; }
			_targetColor = _blickCount % 2 == 1 ? _startColor : _color;
			_rend.material.mainTexture = _texture;
		}

		private bool IsColorsIdentity(Color c1, Color c2)
		{
			if (Mathf.Abs(c1.a - c2.a) > 0.01) return false;
			if (Mathf.Abs(c1.b - c2.b) > 0.01) return false;
			if (Mathf.Abs(c1.g - c2.g) > 0.01) return false;
			if (Mathf.Abs(c1.r - c2.r) > 0.01) return false;

			return true;
		}

	}
}
