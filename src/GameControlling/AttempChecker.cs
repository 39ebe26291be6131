/*
 * Counts player attempts against per-level thresholds. Attemp pairs a threshold with the action to
 * run when it is met. AttempChecker counts IncreaseAttemp calls, runs the current threshold's
 * action and restarts the count on a match. SwitchAlleviation moves to the next threshold.
 * Attempts are counted only while AppLovin reports an incentivized interstitial ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.GameControlling
{
    public class Attemp
    {
        public int AttempNumber;
        public Action OnAttemp;
    }

    public class AttempChecker
    {
        private readonly List<Attemp> _targetAttemps;
        private int _attemp;

        private int _currentAlleviation = 0;

        public AttempChecker(params Attemp[] targetAttemps)
        {
            _targetAttemps = new List<Attemp>();
            for (int i = 0; i < targetAttemps.Length; i++)
            {
                _targetAttemps.Add(targetAttemps[i]);
            }
        }

        public void IncreaseAttemp(Action onFailOfferAttemp = null)
        {
            // With no ad ready, the attempt is not counted and only the fail callback runs.
            if (!AppLovin.IsIncentInterstitialReady())
            {
                if (onFailOfferAttemp != null)
                    onFailOfferAttemp();
                return;
            }

            _attemp++;

            // Exact-match test: a threshold of 3 fires on the third counted call, then counting
            // restarts from 0.
            if (_attemp == _targetAttemps[_currentAlleviation].AttempNumber)
            {
                // OnAttemp must be set, since it is invoked without a null check.
                _targetAttemps[_currentAlleviation].OnAttemp();
                _attemp = 0;
            }
            else
            {
                if (onFailOfferAttemp != null)
                    onFailOfferAttemp();
            }
        }

        public void SwitchAlleviation()
        {
            // Advances to the next Attemps entry; the count of the current cycle is kept.
            _currentAlleviation++;
        }

        public void Reset()
        {
            // Back to the first threshold with an empty count.
            _currentAlleviation = 0;
            _attemp = 0;
        }
    }
}
