/*
 * A pooled lift that rises to its delivery point with a coloring object, then stays put, and can
 * later fly away spinning. Its motion comes from the PlatformState it holds, stepped from
 * FixedUpdate. DeliveryObject, StartFlyAway or Reset must therefore have set a state first, and
 * Init must supply the gates and points before delivery. Reset restores the rotation and scaler
 * animation and returns the platform to PlatformPool.
 */
using System;
using GameScene.ColorsObject.SideMoving;
using GameScene.HelpingScripts;
using GameScene.HelpOptimization;
using GameScene.Pools;
using UnityEngine;

namespace GameScene.ColorsObject.Delivery{
public class DeliveryPlatform : MonoBehaviour , IPoolable{

	public float DeliverySpeed = 14;
	private Gates _gates;
	private Vector3 _deliveryPoint;
	public float FlyAwaySpeed = 20;
	private Vector3 _flyAwayPoint;
	public float FlyAwayRotat = 1000;
	private Transform _transf;

	private PlatformState _state;

	public ColoringObject Target;
	public Animator Scaler;
	private Vector3 _startRotation;

	public PlatformMover PlatformMover;

	void Awake()
	{
		_transf = transform;
		_startRotation = _transf.eulerAngles;
	}

	public void Init(Gates gates, Vector3 deliveryPoint, Vector3 flyAwayPoint)
	{
		_gates = gates;
		_deliveryPoint = deliveryPoint;
		_flyAwayPoint = flyAwayPoint;
	}

	public void DeliveryObject(ColoringObject target, Action callback)
	{
		Target = target;

		_state = new DeliveryState (_transf, DeliverySpeed, _deliveryPoint);
		// On arrival the caller is told first. Then the platform switches to a still state, which
		// stops DeliveryState from raising Done again, and the doors close.
		_state.Done += ()=>
		{
			callback();
			_state = new StayState(_transf,0, Vector3.zero);
			_gates.CloseDoors();
		}; 

		SetOnPlatform (target);
		_gates.Init (target);
		_gates.StartOpenDoors();
	}

	private void SetOnPlatform(ColoringObject target)
	{
		// The object rides under Scaler, so the "Scale" animation resizes it with the platform.
		target.transform.parent = Scaler.transform;
		Scaler.SetTrigger("Scale");
		target.transform.localPosition = new Vector3(0,0,0);

		HeightCorrector corrector = target.GetComponent<HeightCorrector>();
		if ( corrector != null){ corrector.Correct(); }

	}

	void FixedUpdate()
	{
		_state.FixedUpdate();
	}

	public void StartFlyAway(Action callback = null)
	{
		_state = new FlyAwayState(_transf, FlyAwaySpeed, _flyAwayPoint, FlyAwayRotat);
        if (callback != null) {
            _state.Done += callback;
        }
	}

	public void Reset()
	{
		_transf.eulerAngles = _startRotation;
		_state = new StayState(_transf,0, Vector3.zero);
		Scaler.SetTrigger("Reset");

		PlatformPool.Singelton.TakePlatform(this);
	}

}
}
