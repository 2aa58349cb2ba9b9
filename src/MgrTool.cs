using System.Collections;
using UnityEngine;

namespace App
{
    /// <summary>
    /// Timers and small tweens, run as coroutines on the current scene's manager object, so a scene
    /// load ends them with that scene.
    /// </summary>
    public static class MgrTool
    {
        const float shakeTime = 0.3f;
        const float shakeAngle = 12f;
        const int shakeTurns = 3;

        /// <summary>
        /// Runs action after delay seconds (game time).
        /// </summary>
        public static void YieldMethod(float delay, System.Action action)
        {
            MgrHost.Get().StartCoroutine(Wait(delay, action));
        }

        /// <summary>
        /// A short shake after delay seconds: the object rocks about its z axis a few times, fading
        /// out, and ends turned as it began. It turns rather than moves, so it does not fight the
        /// position tweens that the callers start on the same object.
        /// </summary>
        public static void TweenShake(GameObject go, float delay = 0)
        {
            MgrHost.Get().StartCoroutine(Shake(go.transform, delay));
        }

        /// <summary>
        /// Press feedback: the object grows to scale times its size over duration, then back over
        /// duration, ending at the size it began with.
        /// </summary>
        public static void TweenPress(GameObject go, float duration, float scale)
        {
            MgrHost.Get().StartCoroutine(Press(go.transform, duration, scale));
        }

        static IEnumerator Wait(float delay, System.Action action)
        {
            yield return new WaitForSeconds(delay);
            action();
        }

        static IEnumerator Shake(Transform target, float delay)
        {
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            if (target == null)
            {
                yield break;
            }
            Quaternion start = target.localRotation;
            float time = 0f;
            while (time < shakeTime)
            {
                time += Time.deltaTime;
                float t = Mathf.Clamp01(time / shakeTime);
                float angle = shakeAngle * (1f - t) * Mathf.Sin(t * shakeTurns * 2f * Mathf.PI);
                target.localRotation = start * Quaternion.Euler(0f, 0f, angle);
                yield return null;
                if (target == null)
                {
                    yield break;
                }
            }
            target.localRotation = start;
        }

        static IEnumerator Press(Transform target, float duration, float scale)
        {
            Vector3 start = target.localScale;
            Vector3 pressed = start * scale;
            float time = 0f;
            while (time < duration * 2f)
            {
                time += Time.deltaTime;
                float t = time < duration ? time / duration : 2f - time / duration;
                target.localScale = Vector3.Lerp(start, pressed, Mathf.Clamp01(t));
                yield return null;
                if (target == null)
                {
                    yield break;
                }
            }
            target.localScale = start;
        }
    }
}
