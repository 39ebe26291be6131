/*
 * Plays one-shot clips and a looping background track through the AudioCenter stored in the static
 * Instance. Awake must run first. It publishes Instance and adds a second AudioSource that loops
 * Background, while one-shot clips use the required AudioSource. The two on/off flags are static,
 * so they outlive this object. Their setters apply a change at once through Instance, and Init
 * applies the stored flags to a new instance.
 */
using GameScene.HelpOptimization;
using UnityEngine;

namespace GameScene.AudioManaging{

    [RequireComponent(typeof(AudioSource))]
    public class AudioCenter : MonoBehaviour {

        public AudioClip HitPart;
        public AudioClip Lose;
        public AudioClip Win;
        public AudioClip StartPlayGame;
        public AudioClip Background;
        public AudioClip DronSound;
        public AudioClip ShootSound;
        public AudioClip OpenDoorsSound;

        private AudioSource _mainAudioSource;
        private AudioSource _backGround;

        /// <summary>
        /// The sound-effect switch changes the volume of the sources listed here. It touches the
        /// one-shot source or the background source only if they are also in this list.
        /// </summary>
        public AudioSource[] SoundsEffects;
        public float WinDelay = 1;

        // settings (static for trans to next scene)
        static private bool _soundEffectIsOn = true;
        static private bool _musicIsOn = true;

        public static bool SoundEffectIsOn {
            get { return _soundEffectIsOn; }
            set {
                _soundEffectIsOn = value;
                Instance.TurnSoundEffects(_soundEffectIsOn);
            }
        }

        public static bool MusicIsOn {
            get { return _musicIsOn; }
            set {
                _musicIsOn = value;
                Instance.BackgroundSound(value);
            }
        }


        public static AudioCenter Instance { get; private set; }

        /// <summary>
        /// Instance always points at the latest AudioCenter to wake. Background starts playing here
        /// whatever MusicIsOn says, and Init is what applies the stored flags.
        /// </summary>
        void Awake() {
            Instance = this;
            _mainAudioSource = GetComponent<AudioSource>();
            _backGround = gameObject.AddComponent<AudioSource>();
            _backGround.clip = Background;
            _backGround.loop = true;
            _backGround.Play();
        }

        public void Init() {
            BackgroundSound(MusicIsOn);
            TurnSoundEffects(SoundEffectIsOn);
        }


        /// <summary>
        /// A delay below 0.001 in absolute value plays at once. Any other delay is passed to
        /// CoroutineSimulator with the same clip.
        /// </summary>
        public void Play(AudioClip clip, float delay  = 0) {
            if (System.Math.Abs(delay) < 0.001)
            {
              PlaySound(clip);
            } else {
                CoroutineSimulator.Singelton.Run(() => {
                    PlaySound(clip);
                }, delay);
            }
        }

        /// <summary>
        /// Immediate and delayed clips share this one source, so starting a clip replaces whatever
        /// clip it was playing.
        /// </summary>
        private void PlaySound(AudioClip clip) {
            _mainAudioSource.clip = clip;
            _mainAudioSource.Play();
        }

        public void TurnSoundEffects(bool isOn) {
            // Convert.ToInt16 turns true into 1 and false into 0, which gives full or zero volume.
            var volume = System.Convert.ToInt16(isOn);
            foreach (var item in SoundsEffects) {
                item.volume = volume;
            }
        }

        public void BackgroundSound(bool isOn) {
            _backGround.enabled = isOn;
        }
    }
}
