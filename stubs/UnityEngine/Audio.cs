// Stand-in for the Unity engine (AudioSource, AudioClip): plain headless version; the host hears each start and stop as a line.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank clip placeholder (Resources.Load): a name, no sound, length 0.</summary>
    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public float length => 0f;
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
        double startTime;

        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1;
        [field: SerializeField] public float pitch { get; set; } = 1;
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
            if (!playing.Exists(p => ReferenceEquals(p, this))) playing.Add(this);
            Engine.RaiseSound("play " + clipValue.name);
        }

        public void Stop()
        {
            if (!isPlaying) return;
            isPlaying = false;
            playing.RemoveAll(p => ReferenceEquals(p, this));
            Engine.RaiseSound("stop " + clipValue.name);
        }

        internal override void EngineDisable() => Stop();

        internal static void EndFinishedClips()
        {
            foreach (var s in playing.ToArray())
            {
                float speed = System.Math.Abs(s.pitch);
                bool gone = s.m_Destroyed || s.clipValue == null;
                if (!gone && (s.loop || speed == 0 || Time.timeValue < s.startTime + s.clipValue.length / speed)) continue;
                s.isPlaying = false;
                playing.RemoveAll(p => ReferenceEquals(p, s));
            }
        }

        internal static void Reset() => playing.Clear();
    }
}
