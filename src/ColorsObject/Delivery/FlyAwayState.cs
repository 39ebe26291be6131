/*
 * Lifts and spins a platform each physics step. The first time it climbs past EndPoint.y, it
 * schedules Target.Reset with a delay of 2 and signals done, then keeps rising and spinning.
 */
using GameScene.HelpOptimization;
using UnityEngine;

namespace GameScene.ColorsObject.Delivery{
public class FlyAwayState : PlatformState {

	private bool _delivered;
	private float _rotationSpeed = 1000f;

	public FlyAwayState(Transform transf, float speed, Vector3 endPoint, float rotatSpeed) : 
	base(transf, speed, endPoint){
		// FlyAwayRotat 1000 gives a random speed from 800 to 1200 degrees per second, which
		// replaces the field's initial value.
		_rotationSpeed = Random.Range(rotatSpeed - 200, rotatSpeed + 200);
	}

	public override void FixedUpdate()
	{
		Transform.position+= new Vector3(0f, Speed * Time.fixedDeltaTime, 0f);
		Transform.Rotate(new Vector3( _rotationSpeed * Time.fixedDeltaTime, 0, 0));
		if( !_delivered) {

			if ( Transform.position.y > EndPoint.y) {
				_delivered = true;
				CoroutineSimulator.Singelton.Run(()=> { Target.Reset();},2f);
				OnDone();
			}
		}
	}
}
}
