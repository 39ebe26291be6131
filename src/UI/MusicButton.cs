/*
 * Toggles the shared AudioCenter.MusicIsOn flag and shows the matching on or off sprite on this
 * object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using GameScene.AudioManaging;

namespace GameScene.UI
{
    public class MusicButton : MonoBehaviour
    {
        private Image Image;
        public Sprite TurnedOn;
        public Sprite TurnedOff;

        private void Awake()
        {
            Image = GetComponent<Image>();
        }

        /// <summary>
        /// Refreshes on every enable because the flag is static and may change while this button is
        /// hidden; Awake has already cached Image by then.
        /// </summary>
        private void OnEnable()
        {
            ChangeViewAccordingState();
        }

        public void SwitchAudio()
        {
            AudioCenter.MusicIsOn = !AudioCenter.MusicIsOn;
            ChangeViewAccordingState();
        }

        private void ChangeViewAccordingState()
        {
            Image.sprite = AudioCenter.MusicIsOn ? TurnedOn : TurnedOff;
        }
    }
}
