// Stand-in for the Unity engine (UnityEngine.Object: identity, Unity's "== null", Destroy, Instantiate): plain headless version.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        string objectName = "";
        internal bool m_Destroyed;

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        public int GetInstanceID() => instanceId;
        public override string ToString() => name + " (" + GetType().Name + ")";

        // Unity's null: a destroyed object compares equal to null and is false as a bool.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => instanceId;

        /// <summary>Destroyed at the end of the frame in which t seconds have passed (t = 0: this frame).</summary>
        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }

        /// <summary>Keeps the object's whole root tree through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The stub marks the root of whatever tree the object sits in. Unity's
            // DontDestroyOnLoad works only on root GameObjects or components on them, and gives a
            // warning for a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            var found = FindObjectsOfType(typeof(T), includeInactive);
            var result = new T[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }
        /// <summary>Scene objects (and their components) of that type, in creation order; active ones only
        /// unless asked.</summary>
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            foreach (var go in Engine.objects)
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }

        // ---- Instantiate: clone the GameObject tree with its components, at a world pose ----
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, position, rotation);

        static Object Clone(Object original, Transform parent, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.instanceId = ++nextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            GameObject clone;
            Engine.BeginDefer();   // Awake/OnEnable of the clone run once the whole tree is copied
            try
            {
                clone = CopyTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
                clone.transform.SetParent(parent, false);
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            finally { Engine.EndDefer(); }
            return original is Component c ? map[c] : clone;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform st = source.transform, ct = go.transform;
            ct.localPositionValue = st.localPositionValue;
            ct.localRotationValue = st.localRotationValue;
            ct.localScaleValue = st.localScaleValue;
            foreach (var c in source.components.ToArray())
                if (!(c is Transform))
                    map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in st.children.ToArray())
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(ct, false);
            }
            return go;
        }

        /// <summary>Copies the fields Unity would serialize (public or [SerializeField], not [NonSerialized]);
        /// references into the original tree are remapped to the clone, everything else is a shallow copy.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < newArray.Length; i++) newArray.SetValue(Remap(newArray.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                // Any other value, such as an instance of a plain [Serializable] class or a public
                // Dictionary, is shared by reference between original and clone here. Unity
                // serializes such a class by value, so the clone gets its own copy, and it does
                // not serialize Dictionary fields, so those are not copied at all.
                default:
                    return value;
            }
        }
    }

    /// <summary>Marks a private field that Instantiate copies (Unity's serialization rule).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
