using System.Collections;
using UnityEngine;

namespace App
{
    /// <summary>
    /// Sounds by clip name (Resources). Play keeps one source per name, so Stop and IsPlaying act on
    /// that sound and a loop plays until it is stopped; MultPlay gives every call its own source so
    /// one-shots overlap. The sources live on the current scene's manager object and end with it.
    /// </summary>
    public static class MgrAudio
    {
        public static void Play(string name, bool loop = false, float volume = 1, float pitch = 1)
        {
            MgrHost host = MgrHost.Get();
            AudioSource source;
            if (!host.sources.TryGetValue(name, out source))
            {
                source = host.gameObject.AddComponent<AudioSource>();
                source.clip = Resources.Load<AudioClip>(name);
                host.sources.Add(name, source);
            }
            source.volume = volume;
            source.pitch = pitch;
            // A loop that is already playing goes on (callers ask for it again every second);
            // any other sound played again restarts.
            if (loop && source.loop && source.isPlaying)
            {
                return;
            }
            source.loop = loop;
            source.Play();
        }

        public static void MultPlay(string name, float volume = 1, float pitch = 1)
        {
            MgrHost host = MgrHost.Get();
            AudioSource source = host.gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(name);
            source.loop = false;
            source.volume = volume;
            source.pitch = pitch;
            source.Play();
            host.StartCoroutine(RemoveWhenDone(source));
        }

        public static void RandomPlay(string[] names, bool loop)
        {
            Play(names[Random.Range(0, names.Length)], loop);
        }

        public static bool IsPlaying(string name)
        {
            AudioSource source = Find(name);
            return source != null && source.isPlaying;
        }

        public static void Stop(string name)
        {
            AudioSource source = Find(name);
            if (source != null)
            {
                source.Stop();
            }
        }

        static AudioSource Find(string name)
        {
            AudioSource source;
            if (MgrHost.current == null || !MgrHost.current.sources.TryGetValue(name, out source))
            {
                return null;
            }
            return source;
        }

        static IEnumerator RemoveWhenDone(AudioSource source)
        {
            while (source != null && source.isPlaying)
            {
                yield return null;
            }
            if (source != null)
            {
                Object.Destroy(source);
            }
        }
    }
}
