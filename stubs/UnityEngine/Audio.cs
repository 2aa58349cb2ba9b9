// Stand-in for the Unity engine (AudioSource, AudioClip): plain headless version; the host hears each start and stop as a line.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A clip placeholder: a name and a length in seconds (0 for Resources.Load's blank clips).</summary>
    public sealed class AudioClip : Object
    {
        internal float lengthValue = 0;
        AudioClip() { }
        public float length => lengthValue;
    }

    /// <summary>
    /// Play raises Engine.Sound "play NAME"; Stop raises "stop NAME" when it was playing, and so does
    /// disabling or destroying a source that is playing. A clip that is not looping ends by itself (no line)
    /// at the first frame at least its length (÷ |pitch|) after Play, so a blank clip on the next frame.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();

        [SerializeField] AudioClip clipValue;
        [SerializeField] bool playOnAwakeValue = true;
        double startTime;

        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool mute { get; set; }
        public bool playOnAwake { get => playOnAwakeValue; set => playOnAwakeValue = value; }
        public bool isPlaying { get; private set; }

        /// <summary>Changing the clip stops the one playing.</summary>
        public AudioClip clip
        {
            get => clipValue;
            set { if (!ReferenceEquals(value, clipValue)) { Stop(); clipValue = value; } }
        }

        public void Play()
        {
            if (clipValue == null) return;
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            isPlaying = true;
            startTime = Time.timeValue;
            if (!playing.Contains(this)) playing.Add(this);
            Engine.RaiseSound("play " + clipValue.name);
        }

        public void Stop()
        {
            if (!isPlaying) return;
            isPlaying = false;
            playing.Remove(this);
            Engine.RaiseSound("stop " + clipValue.name);
        }

        /// <summary>A one-off sound over whatever plays: only the "play NAME" line.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null && isActiveAndEnabled) Engine.RaiseSound("play " + clip.name);
        }

        internal override void EngineAwake() { if (playOnAwakeValue && enabled && !isPlaying) Play(); }
        internal override void EngineDisable() => Stop();

        internal static void EndFinishedClips()
        {
            foreach (var s in playing.ToArray())
            {
                float speed = System.Math.Abs(s.pitch);
                if (s.loop || speed == 0 || Time.timeValue < s.startTime + s.clipValue.length / speed) continue;
                s.isPlaying = false;
                playing.Remove(s);
            }
        }

        internal static void Reset() => playing.Clear();
    }
}
