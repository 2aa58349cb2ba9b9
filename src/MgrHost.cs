using System.Collections.Generic;
using UnityEngine;

namespace App
{
    /// <summary>
    /// The managers' object in the current scene, made on first use. It holds the sound sources and
    /// runs the timers and tweens as coroutines, so a scene load destroys it and ends them all with
    /// that scene.
    /// </summary>
    public class MgrHost : MonoBehaviour
    {
        internal static MgrHost current;

        // One source per sound name for MgrAudio.Play; one-shots get their own sources.
        internal readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

        internal static MgrHost Get()
        {
            // A destroyed host compares equal to null, so the next scene makes its own.
            if (current == null)
            {
                current = new GameObject("App").AddComponent<MgrHost>();
            }
            return current;
        }
    }
}
