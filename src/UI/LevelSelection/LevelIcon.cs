/*
 * One level button in the selection grid. Init stores the level's number and state, picks its
 * sprite and enables the animator only on request. Pressed raises Selected for listeners. For an
 * open level, and only when asked, it also triggers the play button 0.2 s later.
 */
using GameScene.HelpOptimization;
using GameScene.UI.StartMenu;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.LevelSelection
{
    public class LevelIcon : MonoBehaviour
    {
        public int Number;
        public Image Image;
        public Animator Animator;

        private ButtonPlay _buttonPlay;
        private LevelState _state;

        public event System.Action<LevelIcon> Selected;

        public void Init(LevelState levelState, int number, ButtonPlay playButton, bool animate = false)
        {
            Number = number;
            _state = levelState;
            ChangeDisplay(levelState, number, animate);
            _buttonPlay = playButton;
        }

        void ChangeDisplay(LevelState levelState, int number, bool animate)
        {
            if (levelState == LevelState.Close)
                Image.sprite = Resources.Load<Sprite>("Icons/Close");
            else if (levelState == LevelState.Open)
            {
                Sprite[] sprites;
                // Open icons come from sheets of 15: levels 1-15 from Icons/1, 16-30 from Icons/2,
                // 31-45 from Icons/3, and the rest from Icons/4.
                if (number <= 15)
                {
                    sprites = Resources.LoadAll<Sprite>("Icons/1");
                }
                else if (number <= 30)
                {
                    sprites = Resources.LoadAll<Sprite>("Icons/2");
                }
                else if (number <= 45)
                {
                    sprites = Resources.LoadAll<Sprite>("Icons/3");
                }
                else
                {
                    sprites = Resources.LoadAll<Sprite>("Icons/4");
                }
                // Picks the position in the sheet: level 17 gives 17 % 15 = 2, so index 1; level
                // 30 has remainder 0, so index 14.
                Image.sprite = sprites[number%15 != 0 ? number%15 - 1 : 14];
            }
            Animator.enabled = animate;
        }

        void OnDisable()
        {
            // Resets the scale and rotation that an animation may have changed, so the icon comes
            // back at rest.
            if(!Animator.enabled)
                return;
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;
        } 

        public void Pressed(bool runGame)
        {
            if (Selected != null)
                Selected(this);
            if (runGame && _state != LevelState.Close)
            {
                CoroutineSimulator.Singelton.Run(_buttonPlay.OnClick, 0.2f);
            }

        }
    }
}
