/*
 * Runs callbacks after a delay in seconds or frames from one list checked every Update. A float
 * delay counts down seconds and an int delay counts down frames. Singelton is set in Awake, so Run
 * is reachable only after this component has woken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.HelpOptimization
{
    public class CoroutineSimulator : MonoBehaviour
    {
        public static CoroutineSimulator Singelton
        {
            get { return _singelton; }
        }

        private static CoroutineSimulator _singelton;

        private readonly List<CoroutineInfo> _coroutines = new List<CoroutineInfo>();

        private void Awake()
        {
            _singelton = this;
        }

        public void Run(Action callback, float time)
        {
            _coroutines.Add(new CoroutineInfo(callback, time));
        }

        public void Run(Action callback, int frameCount)
        {
            _coroutines.Add(new CoroutineInfo(callback, frameCount));
        }

        private void Update()
        {
            // Count is read on each pass, so entries added by a callback are counted down in the
            // same frame, and stepping i back after removal keeps the next entry from being
            // skipped. Run(cb, 2) fires on the second Update that processes it.
            for (int i = 0; i < _coroutines.Count; i++)
            {
                var coroInfo = _coroutines[i];
                coroInfo.Time -= Time.deltaTime;
                coroInfo.Frame--;
                if (coroInfo.Time <= 0 || coroInfo.Frame == 0)
                {
                    coroInfo.Callback();
                    _coroutines.RemoveAt(i);
                    i--;
                }
            }
        }
    }
} 
