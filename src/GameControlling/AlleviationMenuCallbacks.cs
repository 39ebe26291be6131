/*
 * Connects the alleviation menu to ad callbacks registered with AdsCenter at Start. A finished
 * rewarded ad raises the alleviation level. At SkipLevel it skips the level and resets the
 * checker; otherwise it requests a coloring object. A skipped or failed reward only closes the
 * menu and resumes. Interstitial start pauses by zeroing time scale and volume, and its stop
 * restores them.
 */
using UnityEngine;

namespace GameScene.GameControlling
{
    public class AlleviationMenuCallbacks : MonoBehaviour
    {
        public GameObject AlleviateMenu;
        public AdsManaging.AdsCenter AdsCenter;
        public GameCenter GameCenter;
        public AlleviationChecker AlleviationChecker;
        public AudioListener AudioListener;

        private float _prevVolume;

        private void Start()
        {
            // Saving the volume here gives RunGame a value even if no pause has happened.
            _prevVolume = AudioListener.volume;
            AdsCenter.Init(OnRewardFinished, OnRewardFailed, OnInterstStart, OnInterstStop);
        }

        public void OnRewardFinished()
        {
            AlleviationChecker.IncreaseAlleviation();
            // Checked after the increase, so the step that reaches SkipLevel skips the level at
            // once.
            if (AlleviationChecker.AlleviationType == AlleviationType.SkipLevel)
            {
                GameCenter.SkipLevel();
                AlleviationChecker.Reset();
            }
            else
                GameCenter.GetColoringObject();

            AlleviateMenu.SetActive(false);

            RunGame();
        }

        public void OnRewardSkip()
        {
            RunGame();
            AlleviateMenu.SetActive(false);
        }

        public void OnRewardFailed()
        {
            RunGame();
            AlleviateMenu.SetActive(false);
        }

        private void OnInterstStart()
        {
            PauseGame();
        }

        private void PauseGame()
        {
            _prevVolume = AudioListener.volume;
            AudioListener.volume = 0;
            // A time scale of 0 stops Update-driven and physics motion while the interstitial
            // shows.
            Time.timeScale = 0;
        }

        public void RunGame()
        {
            // The time scale goes back to 1, not to an earlier saved value.
            Time.timeScale = 1;
            AudioListener.volume = _prevVolume;
        }

        private void OnInterstStop()
        {
            RunGame();
        }
    }
}
