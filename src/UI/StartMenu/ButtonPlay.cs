/*
 * Starts a game from the start menu: schedules GameCenter.StartGame after FirstObjectDelay, plays
 * the camera, floor and menu animations, shows the game UI, plays the start sound and hides both
 * menus.
 */
using UnityEngine;
using GameScene.GameControlling;
using GameScene.AudioManaging;
using GameScene.HelpOptimization;

namespace GameScene.UI.StartMenu
{
    public class ButtonPlay : MonoBehaviour
    {
        public GameObject StartMenu;
        public GameObject GameUi;
        public Animator Floor;
        public Animator Camera;
        public GameObject LevelsMenu;
        public GameCenter GameCenter;
        public Animator UiMenuAnim;

        private Animator _light;

        public float FirstObjectDelay = 0.8f;

        private void Awake()
        {
            // Caps the frame rate at 60 for the whole application.
            Application.targetFrameRate = 60;
        }

        public void OnClick()
        {
            CoroutineSimulator.Singelton.Run(GameCenter.StartGame, FirstObjectDelay);
            Camera.SetTrigger("Start");
            UiMenuAnim.SetTrigger("Open");

            // Waits the length of the controller's first clip before destroying the animated menu
            // object.
            float timeUiHide = UiMenuAnim.runtimeAnimatorController.animationClips[0].length;
            CoroutineSimulator.Singelton.Run(() => Destroy(UiMenuAnim.gameObject), timeUiHide);
            
            Floor.SetTrigger("Rotate");
            GameUi.SetActive(true);

            AudioCenter.Instance.Play(AudioCenter.Instance.StartPlayGame, 0);

            LevelsMenu.SetActive(false);
            StartMenu.SetActive(false);
        }
    }
}
