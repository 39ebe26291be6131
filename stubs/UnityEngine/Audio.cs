// Stand-in for Unity's audio types: no sound is made, each play is printed as one line.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        /// <summary>Prints e.g. "[audio] plays Win" when enabled with a clip set.</summary>
        public void Play()
        {
            if (!enabled || clip == null)
                return;
            bool muted = volume == 0 || AudioListener.volume == 0;
            Console.WriteLine("[audio] plays " + clip.name + (muted ? " (muted)" : ""));
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>Master volume for every source.</summary>
        public static float volume = 1;
    }
}
