/*
 * Tracks the level of help offered to the player. Start sets the level to None and builds an
 * AttempChecker with one Attemp per Attemps entry. When its count is reached, each Attemp opens
 * AlleviationMenu and calls ColoringManager.RemoveAwayEmtyCurrentPlatform. IncreaseAlleviation
 * moves to the next level, logs an analytics event and advances the checker to the next threshold;
 * Reset returns both to their start.
 */
using GameScene.ColorsObject;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.GameControlling
{
    public class AlleviationChecker : MonoBehaviour
    {
        private AlleviationType _alleviation;
        public event Action<AlleviationType> AlleviationChanged;
        public GameObject AlleviationMenu;
        public ColoringManager ColoringManager;
        private AttempChecker _attempChecker;
        /// <summary>
        /// Thresholds per level. With {3, 1}, the first offer comes on the third counted attempt;
        /// after one alleviation is taken, every counted attempt brings an offer.
        /// </summary>
        public int[] Attemps = new int[] {3, 1};

        public AlleviationType AlleviationType
        {
            get { return _alleviation; }
            // The setter raises AlleviationChanged. Reset writes the field directly and sends no
            // notification.
            private set
            {
                _alleviation = value;
                if (AlleviationChanged != null)
                {
                    AlleviationChanged(value);
                }
            }
        }

        private void Start()
        {
            AlleviationType = AlleviationType.None;
            InitAlleviation();
        }

        private void InitAlleviation()
        {
            var attemps = new Attemp[Attemps.Length];
            for (int i = 0; i < Attemps.Length; i++)
            {
                attemps[i] = new Attemp() {AttempNumber = Attemps[i]};
                attemps[i].OnAttemp += OfferAlleviation;
            }

            _attempChecker = new AttempChecker(attemps);
        }

        private void OfferAlleviation()
        {
            AlleviationMenu.SetActive(true);

            ColoringManager.RemoveAwayEmtyCurrentPlatform(null);
        }

        public void IncreaseAlleviation()
        {
            // At SkipLevel nothing changes, no event is logged and the checker does not advance.
            if (AlleviationType == AlleviationType.SkipLevel)
            {
                return;
            }

            AlleviationType = GetNextAlleviation();

            // Logs the Alleviation event with the current level number through Flurry analytics.
            KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("Alleviation", new Dictionary<string, string> {
                { "LvlNumber", GameCenter.CurrentLevel.ToString ()}
            });

            _attempChecker.SwitchAlleviation();
        }

        public void Reset()
        {
            _attempChecker.Reset();
            _alleviation = AlleviationType.None;
        }

        /// <summary>
        /// onFailOfferAttemp runs whenever this attempt does not open the offer.
        /// </summary>
        public void CheckAttemp(Action onFailOfferAttemp)
        {
            _attempChecker.IncreaseAttemp(onFailOfferAttemp);
        }

        public AlleviationType GetNextAlleviation()
        {
            if (AlleviationType == AlleviationType.SkipLevel)
                return AlleviationType.SkipLevel;

            // Relies on enum order: the next declared value is the next level.
            return AlleviationType + 1;
        }

    }
}
