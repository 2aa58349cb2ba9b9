// Stand-in for FingerGestures (its finger messages): plain headless version. UICamera hands it the
// finger after it has seen it; it sends OnFingerDown / OnFingerUp(FingerEvent) to every active,
// enabled MonoBehaviour that has such a method (public or not).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class FingerGestures
{
    static readonly Dictionary<Type, MethodInfo> downs = new Dictionary<Type, MethodInfo>();
    static readonly Dictionary<Type, MethodInfo> ups = new Dictionary<Type, MethodInfo>();

    internal static void FingerDown(Vector2 screen) { Send("OnFingerDown", downs, screen); }

    internal static void FingerUp(Vector2 screen) { Send("OnFingerUp", ups, screen); }

    static void Send(string message, Dictionary<Type, MethodInfo> cache, Vector2 screen)
    {
        FingerEvent e = new FingerEvent(screen);
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (b == null || !b.isActiveAndEnabled) continue;   // an earlier receiver may have changed it
            Type type = b.GetType();
            MethodInfo m;
            if (!cache.TryGetValue(type, out m)) cache[type] = m = Find(type, message);
            if (m == null) continue;
            try { m.Invoke(b, new object[] { e }); }
            catch (TargetInvocationException ex) { Debug.LogScriptException(b, message, ex.InnerException); }   // logged as a script error; the others still get it
        }
    }

    static MethodInfo Find(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(name, flags, null, new[] { typeof(FingerEvent) }, null);
            if (m != null) return m;
        }
        return null;
    }
}
