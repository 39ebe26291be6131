/*
 * One paintable piece of a ColoringObject. Init acts only on its first call: it caches the start
 * pose, scale and default material, listens to every child PartTrigger and sets up the colour and
 * emission effects. A trigger hit always raises Hitted. It paints the part only if the part is
 * still NonColored and the bullet's colour matches, which leaves it PaintedJustNow for the owner's
 * check. Explode sends the part flying in FixedUpdate, and Reset restores it.
 */
using System;
using GameScene.ColorsObject.Delivery;
using GameScene.WeaponScripts;
using UnityEngine;

namespace GameScene.ColorsObject{
	public class ColoringPart : MonoBehaviour , IPoolable{

		public GameColor Color;

		private PartState _state;
		private float _explForce;
		private Vector3 _moveVector;

		public ParticleSystem ExplosionPrefab;
		[Range(0f,2f)]
		public float BoomHeight = 0.07f;
		public float ExplosPowerMin = 150f;
		public float ExplosPowerMax = 250f;
		public float ExplotionRotatMin = 350f;
		public float ExplotionRotatMax = 500f;
		private float _rotateForce;
		private Vector3 _rotateVector;
		private bool _explosion;

		private MeshRenderer _meshRenderer;
		private Transform _transf;

		private Material _winMaterial;

		private Vector3 _startPos;
		private Vector3 _startRot;

		private Material _default;
		private bool _initialazed;

		private ParticleSystem[] _hitParticles;
        private ColorChanger _colorChanger;
        private EmissionChanger _emissionChanger;

        private Vector3 _scale;

		public event Action<ColoringPart, Bullet> Hitted;

		public PartState State
		{
			get{return _state;}
			set{ _state = value; } 
		}

		public void  Init(Material winMaterial)	{
			if(_initialazed){return;}
			_winMaterial = winMaterial;
			_meshRenderer = GetComponent<MeshRenderer>();
            _default = _meshRenderer.material;

			_transf = transform;
			_scale = _transf.localScale;

			_startPos = _transf.localPosition;
			_startRot = _transf.localEulerAngles;

			_initialazed = true;

			PartTrigger[] triggers = GetComponentsInChildren<PartTrigger> ();
			for (int i = 0; i < triggers.Length; i++) {
				triggers [i].HitByBullet += BePainted;
			}
            _colorChanger = GetComponent<ColorChanger>();
            _colorChanger.Init(Color, _meshRenderer);

            _emissionChanger = GetComponent<EmissionChanger>();
            _emissionChanger.Init(Color, _meshRenderer);
        }

		private void BePainted(Bullet bullet)
		{
			// Hitted is raised before the colour test, so a wrong-colour or repeat hit still makes
			// ColoringObject schedule a check. That check explodes the model if no part is
			// PaintedJustNow.
			if(Hitted!= null){Hitted(this,bullet);}
            AudioManaging.AudioCenter.Instance.Play(AudioManaging.AudioCenter.Instance.HitPart);

			if(State != PartState.NonColored || Color != bullet.Color)
			{
				CameraShake.Singelton.MakeSmallShake();
				return;
			}
			else BePainted();
		}

		private void BePainted()
		{
            // The colour from before the switch tints the particles. ColorChanger then records the
            // win material's own colour as its blink start.
            Color prevColor = _meshRenderer.material.color;
			_meshRenderer.material = _winMaterial;
            _colorChanger.ChangeColor();
            _emissionChanger.ChangeEmission();

            State = PartState.PaintedJustNow;

			ParticleSystem part = Instantiate(ExplosionPrefab);
			part.transform.localScale = Vector3.one;
			part.transform.position = _transf.position;
			part.GetComponent<Renderer>().material.color = prevColor;
			part.Play(true);

			// Every ParticleSystem under this part is included, and so is the part itself if it
			// has one. The burst created above has no parent here, so it is not included.
			_hitParticles = GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < _hitParticles.Length; i++) {
				_hitParticles[i].transform.parent = _transf;
				_hitParticles[i].GetComponent<Renderer>().sharedMaterial.color = prevColor;
                _hitParticles[i].Play();
			}
			CameraShake.Singelton.MakeBigShake();
		}

		public void Explode()
		{
			// This is the direction away from the parent's origin, with its height replaced by
			// BoomHeight. An offset of (1, 5, 0) with BoomHeight 0.07 becomes (1, 0.07, 0), which
			// normalises to about (0.998, 0.070, 0). The part must have a parent here.
			Vector3 position = _transf.position - _transf.parent.position;
			position = new Vector3 (position.x, BoomHeight, position.z).normalized;

			_transf.parent = null;
			_explosion = true;

			_explForce = UnityEngine.Random.Range(ExplosPowerMin, ExplosPowerMax);
			// With force 200 and a fixed step of 0.02, the part moves 4 units every FixedUpdate
			// until Reset clears _explosion.
			_moveVector = position * _explForce * Time.fixedDeltaTime;

			_rotateForce = UnityEngine.Random.Range (ExplotionRotatMin, ExplotionRotatMax);
			_rotateVector = new Vector3 (UnityEngine.Random.Range (0f, 1f), 
				UnityEngine.Random.Range (0f, 1f), UnityEngine.Random.Range (0f, 1f)) * _rotateForce * Time.fixedDeltaTime;
		}

		private void FixedUpdate()
		{
			if(!_explosion) return;
			_transf.position+= _moveVector;
			_transf.eulerAngles+= _rotateVector;
		}

		public void Reset()
		{
			_transf.localPosition = _startPos;
			_transf.localEulerAngles = _startRot;

            _meshRenderer.material = _default;
			State = PartState.NonColored;
			_explosion = false;

			// Dropping the subscribers lets the next ColoringObject.Init subscribe again without
			// duplicates.
			if(Hitted != null)
			{
				Delegate[] actions = Hitted.GetInvocationList();
				foreach (var a in actions) {
					Hitted -= (Action<ColoringPart,Bullet>)a;
				}
			}

			if(_hitParticles != null)
			{
				for (int i = 0; i < _hitParticles.Length; i++) {
					_hitParticles [i].transform.parent = _transf;
					_hitParticles [i].transform.localPosition = Vector3.zero;
				}
			}

			_transf.localScale = _scale;
		}

	}
}
