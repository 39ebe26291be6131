/*
 * Holds one pending callback for CoroutineSimulator with a seconds and a frame countdown; time
 * entries start Frame at -1, which counts away from zero, and frame entries start Time at 99999.
 */
using System;
using UnityEngine;

namespace GameScene.HelpOptimization
{
    public class CoroutineInfo
    {
        public Action Callback;
        public float  Time;
        public int    Frame;

        public CoroutineInfo(Action callback, float time)
        {
            Frame = -1;
            Time = time;
            Callback = callback;
        }

        public CoroutineInfo(Action callback, int frame = -1)
        {
            Time = 99999;
            Frame = frame;
            Callback = callback;
        }
    }
}
