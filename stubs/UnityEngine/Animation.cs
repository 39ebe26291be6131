// Stand-in for Unity's Animator: a trigger plays the clip of its name, firing the clip's events as messages.
namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        private AnimationClip _playing;
        private float _clipTime;

        public void SetTrigger(string name)
        {
            if (runtimeAnimatorController == null) return;
            foreach (var clip in runtimeAnimatorController.animationClips)
            {
                if (clip.name != name) continue;
                _playing = clip;
                _clipTime = 0;
            }
        }

        /// <summary>
        /// Advances the playing clip in scaled time and sends each event it passes as a message.
        /// </summary>
        private void Update()
        {
            if (_playing == null) return;
            var clip = _playing;
            float from = _clipTime;
            _clipTime += Time.deltaTime;
            bool ended = _clipTime >= clip.length;
            if (ended) _playing = null;
            foreach (var ev in clip.events)
            {
                if (ev.time >= from && (ev.time < _clipTime || ended)) gameObject.SendMessage(ev.functionName);
            }
        }
    }
}
