// Stand-in for the Unity engine (MonoBehaviour, coroutines, Invoke, yield instructions): plain headless version.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>Base of the scripts. The engine finds Awake, Start, Update, OnTriggerEnter2D ... by name
    /// (private too) and calls them; see Engine for the frame order.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        // ---- coroutines ----
        /// <summary>Runs the routine up to its first yield now, then once per frame after Update as its
        /// yields allow. Refused (returns null) on an inactive object, as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value, true);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + GetType().Name);
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }

        // ---- Invoke by method name (scaled time) ----
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine; yield it to wait until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitFor;            // what the last yield returned
        internal int yieldFrame;            // frame of the last yield
        internal double resumeTime;         // for WaitForSeconds
        internal Coroutine() { }
    }

    /// <summary>Resumes in the first frame whose Time.time is at least the yield time plus seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
