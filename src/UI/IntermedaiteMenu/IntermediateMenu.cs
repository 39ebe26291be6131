/*
 * Shows a background with animated buttons. Display activates the background and triggers each
 * button's Appear animation. Hide triggers Hide on each button and turns the background off once
 * the first clip's length plus 0.1 s has passed.
 */
using System.Linq;
using GameScene.HelpOptimization;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.IntermedaiteMenu
{
    public class IntermediateMenu : MonoBehaviour
    {
        public GameObject BackGround;
        public Button[] Buttons;

        Animator[] _animators;

        private void Awake()
        {
            // Animators are fetched once, in the same order as Buttons, so index i belongs to
            // button i.
            _animators = Buttons.Select(x => x.GetComponent<Animator>()).ToArray();
        }

        public void Display()
        {
            BackGround.SetActive(true);
            for (int i = 0; i < Buttons.Length; i++)
            {
                _animators[i].SetTrigger("Appear");
            }
        }

        public void Hide()
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                _animators[i].SetTrigger("Hide");
            }
            // Only the first controller's first clip sets the delay; e.g. a 0.5 s clip turns the
            // background off after 0.6 s.
            float animationLength = _animators[0].runtimeAnimatorController.animationClips[0].length;
            CoroutineSimulator.Singelton.Run(TurnOffAllElements, animationLength + 0.1f);
           
        }

        void TurnOffAllElements()
        {
            BackGround.SetActive(false);
        }
    }
}
