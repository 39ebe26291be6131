/*
 * Shakes the camera by firing the "Big" or "Small" trigger on the required Animator. Singelton
 * returns the instance stored by Awake or, before that, the first CameraShake found in the scene.
 */
using UnityEngine;

namespace GameScene{
	[RequireComponent(typeof(Animator))]
	public class CameraShake : MonoBehaviour {

		static CameraShake _singelton;
		public static CameraShake Singelton
		{
			get { return _singelton ?? (_singelton = FindObjectOfType<CameraShake>()); }
			set { _singelton = value; }
		}
		private Animator _anim;

		void Awake()
		{
			_anim = GetComponent<Animator>();
			if (_singelton == null) { _singelton = this; }
		}

		public void MakeBigShake()
		{
			_anim.SetTrigger("Big");
		}

		public void MakeSmallShake()
		{
			_anim.SetTrigger("Small");
		}



	}
}
