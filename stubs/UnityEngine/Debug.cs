// Stand-in for the Unity engine (Debug, Gizmos, inspector attributes): plain headless version.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Warnings and errors go to standard error.</summary>
    public static class Debug
    {
        static readonly HashSet<string> reported = new HashSet<string>();

        public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);

        // A script's exception is logged (once per place and message) and the frame goes on, as in Unity.
        internal static void LogScriptException(Component c, string method, Exception e)
        {
            string where = c.GetType().Name + "." + method;
            if (reported.Add(where + e.GetType().Name + e.Message))
                Console.Error.WriteLine("exception in " + where + " (" + c.name + "): " + e);
        }
    }

    /// <summary>Editor drawing: does nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
