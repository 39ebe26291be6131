/*
 * Takes the next pooled coloring object, gives it the shared AlleviationChecker, records it as
 * ColoringObject and hands it to DeliveryCenter. DeliveryCenter runs the callback once the
 * platform has brought the object into place. Removal goes through the drone in RemoveCurrent, or
 * sends the empty platform away.
 */
using GameScene.ColorsObject.Delivery;
using UnityEngine;
using System;
using GameScene.GameControlling;

namespace GameScene.ColorsObject{
	public class ColoringManager : MonoBehaviour {

		public DeliveryCenter DeliveryCenter;
        public AlleviationChecker AlleviationChecker;
        public ColoringObject ColoringObject;

		public void GetColoringObject(Action<ColoringObject> callback)
		{
            var obj = ColoringObjectPool.Singelton.GetColoringObject();
            obj.Init(AlleviationChecker);
            ColoringObject = obj;
            DeliveryCenter.DeliveryOnTargetPosition(obj, callback);
		}

		public void RemoveCurrent(Action callback)
		{
			DeliveryCenter.RemoveColoringObject(callback);
		}

		public void RemoveAwayEmtyCurrentPlatform(Action callback = null)
		{
			DeliveryCenter.RemoveEmtyPlatform(callback);
		}

	}
}
