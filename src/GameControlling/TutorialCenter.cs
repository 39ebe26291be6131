/*
 * Shows a tutorial overlay and disables PlayerControl while it is up, then hides on the first
 * press at least one second after display, raising Done and re-enabling PlayerControl.
 * DisplayTutorial must run before Hide, since it finds the PlayerControl that Hide uses.
 */
using System;
using GameScene.HelpOptimization;
using UnityEngine;

namespace GameScene.GameControlling
{
    public class TutorialCenter : MonoBehaviour
    {
        public event Action Done;

        public Animator Animator;

        private bool _displayed;
        private PlayerControl _playerControl;

        public void DisplayTutorial()
        {
            Animator.gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);
            // Presses during the first second are ignored, because Update checks this flag first.
            CoroutineSimulator.Singelton.Run(() => _displayed = true, 1f);

            _playerControl = FindObjectOfType<PlayerControl>();
            // Disabling the component stops its Update, so no shots are fired while the tutorial
            // is up.
            _playerControl.enabled = false;
        }

        private void Update()
        {
            if (!_displayed) return;

            if (Input.GetMouseButtonDown(0))
            {
                Hide();
            }
        }

        private void Hide()
        {
            if (Done != null) Done();

            _playerControl.enabled = true;
            gameObject.SetActive(false);
        }
    }
} 
