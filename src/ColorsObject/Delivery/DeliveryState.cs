/*
 * Raises its Transform by Speed * fixedDeltaTime each physics step, for example 14 * 0.02 = 0.28
 * units. Once y passes EndPoint.y it clamps y there and signals done, and only the y of EndPoint
 * is used.
 */
using UnityEngine;

namespace GameScene.ColorsObject.Delivery
{
public class DeliveryState : PlatformState
{
	private bool _delivery;

	public DeliveryState(Transform transf, float speed, Vector3 endPoint) : base(transf, speed, endPoint)
    {
		_delivery = true;
	}

	public override void FixedUpdate()
    {
		Transform.position+= new Vector3(0, Speed * Time.fixedDeltaTime, 0f);
		if( Transform.position.y > EndPoint.y) { 
			Transform.position = new Vector3(Transform.position.x, EndPoint.y, Transform.position.z);
			OnDone();
		}
	}
}
}
