/*
 * Speed state holding one speed that Switch replaces with a random value between min and max. When
 * auto-changing is on, the constructor starts a timer through CoroutineSimulator that switches the
 * speed and reschedules itself.
 */
using GameScene.HelpOptimization;
using UnityEngine;

namespace GameScene.ColorsObject.Rotation
{
    public class QuickSwitchedSpeed : SpeedState
    {
        private float _minSpeed;
        private float _maxSpeed;
        private float _changeInterval;

        private float _speed;

        public QuickSwitchedSpeed(float startSpeed, float minSpeed, float maxSpeed, float changeInterval, bool isAutoChanged)
        {
            _speed = startSpeed;
            _changeInterval = changeInterval;
            _minSpeed = minSpeed;
            _maxSpeed = maxSpeed;

            if (isAutoChanged)
            {
                AutoChanging();
            }
        }

        private void AutoChanging()
        {
            // The delay is random between 0.6 and 1.6 times the interval, e.g. 3 to 8 s for an
            // interval of 5.
            CoroutineSimulator.Singelton.Run(() =>
            {
                Switch();
                AutoChanging();
            }
            , Random.Range(_changeInterval * 0.6f, _changeInterval * 1.6f));
        }

        public void Switch()
        {
            // Unity's float Random.Range includes both bounds.
            _speed = Random.Range(_minSpeed, _maxSpeed);
        }

        public override float GetSpeed()
        {
            return _speed;
        }
    }
}
