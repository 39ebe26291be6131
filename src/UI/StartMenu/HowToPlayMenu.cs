/*
 * Drives the how-to-play animator; Hide runs its callback through CoroutineSimulator after the
 * length of the controller's first clip.
 */
using UnityEngine;
using GameScene.HelpOptimization;
using System;

namespace GameScene.UI.StartMenu
{
    public class HowToPlayMenu : MonoBehaviour
    {
        public Animator Animator;

        public void Display()
        {
            Animator.SetTrigger("Display");
        }

        public void Hide(Action onHide)
        {
            Animator.SetTrigger("Hide");
            CoroutineSimulator.Singelton.Run(onHide, Animator.runtimeAnimatorController.animationClips[0].length);
        }
    }
}
