/*
 * Toggles the shared AudioCenter.SoundEffectIsOn flag and shows the matching on or off sprite on
 * this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using GameScene.AudioManaging;

namespace GameScene.UI
{
    public class SoundButton : MonoBehaviour
    {
        private Image _image;
        public Sprite TurnedOn;
        public Sprite TurnedOff;

        private void Awake()
        {
            _image = GetComponent<Image>();
        }

        /// <summary>
        /// Refreshes on each enable since the static flag may change while this button is hidden;
        /// Awake has cached _image before this runs.
        /// </summary>
        private void OnEnable()
        {
            ChangeViewAccordingState();
        }

        public void SwitchAudio()
        {
            AudioCenter.SoundEffectIsOn = !AudioCenter.SoundEffectIsOn;
            ChangeViewAccordingState();
        }

        private void ChangeViewAccordingState()
        {
            _image.sprite = AudioCenter.SoundEffectIsOn ? TurnedOn : TurnedOff;
        }
    }
}
