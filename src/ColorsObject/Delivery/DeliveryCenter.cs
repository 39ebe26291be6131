/*
 * Brings each coloring object in on a pooled platform and takes it away again.
 * DeliveryOnTargetPosition places a platform at the start point and lets it deliver. On arrival it
 * starts side motion if the object has SideMovingInfo, then runs the caller's callback. Removal
 * first stops that motion and restores HelpPoints. It then has the drone carry the platform off,
 * or sends the empty platform flying away.
 */
using GameScene.ColorsObject.Delivery;
using UnityEngine;
using System;
using GameScene.ColorsObject.SideMoving;
using GameScene.Pools;

namespace GameScene.ColorsObject.Delivery{
    public class DeliveryCenter : MonoBehaviour {

        public Gates Gates;
        public Transform StartPlatformPosit;
        public Transform DeliveryPoint;
        public Transform FlyAwayPoint;
        public DeliveryPlatform CurrentPlatform;
        public PlatformRemover Dron;

        public Transform HelpPoints;
        private Vector3 _helpPointsStartPos;

        void Awake() {
            Dron.Init();
            Dron.gameObject.SetActive(false);
            _helpPointsStartPos = HelpPoints.position;
        }

        public void DeliveryOnTargetPosition(ColoringObject target, Action<ColoringObject> callback) {
            CurrentPlatform = PlatformPool.Singelton.GetPlatform();
            CurrentPlatform.transform.position = StartPlatformPosit.position;
            CurrentPlatform.DeliveryObject(target, () => {
                CheckForMoving(target);
                callback(target);
            });
        }

        private void CheckForMoving(ColoringObject coloringObject) {
            SideMovingInfo sideMovingInfo = coloringObject.GetComponent<SideMovingInfo>();

            if (sideMovingInfo == null) { return; }
            PlatformMover mover = CurrentPlatform.GetComponent<PlatformMover>();

            // Horizontal motion runs along world x, and any other axis value, Vertical included,
            // runs along z. Only Vertical also carries HelpPoints along with the platform.
            Vector3 axis = sideMovingInfo.MoveAxis == MoveAxis.Horisonral ? Vector3.right : Vector3.forward;

            mover.Init(sideMovingInfo.Speed, axis, sideMovingInfo.Amplituide);
            if (sideMovingInfo.MoveAxis == MoveAxis.Vertical) {
                HelpPoints.parent = CurrentPlatform.transform;
            }
            mover.StartMove();
            // Sends the platform back to its start once the object is fully painted.
            // ContinueResetObject later removes this handler.
            coloringObject.PaintedFull += (ColoringObject x) => { mover.ReturnOnStart(); };
        }

        public void RemoveColoringObject(Action callback) {
            ResetPlatformMover();
            Dron.gameObject.SetActive(true);
            Dron.RemovePlatform(CurrentPlatform, () => {
                // The drone is hidden only after the caller's callback returns.
                callback();
                Dron.gameObject.SetActive(false);

            });
        }

        public void RemoveEmtyPlatform(Action callback = null) {
            ResetPlatformMover();

            CurrentPlatform.StartFlyAway(callback);
        }

        private void ResetPlatformMover() {
            CurrentPlatform.PlatformMover.StopMove();
            // CheckForMoving may have parented HelpPoints to the platform, so they are detached
            // and moved back before the platform leaves.
            HelpPoints.parent = null;
            HelpPoints.position = _helpPointsStartPos;
        }
    }
}
