// Stand-in for the Unity engine (Resources): plain headless version; every asset is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Load gives a blank placeholder named as asked (the same one on each call): an AudioClip of
    /// length 0, or else an object of the asked type (a GameObject is a prefab outside the scene, for
    /// Instantiate).</summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((type, path), out var asset)) return asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject)) asset = new GameObject(name, true);
            else if (typeof(Component).IsAssignableFrom(type)) asset = new GameObject(name, true).AddComponent(type);
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return loaded[(type, path)] = asset;
        }

        internal static void Reset() => loaded.Clear();
    }
}
