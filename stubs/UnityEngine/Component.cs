// Stand-in for the Unity engine (UnityEngine.Component and Behaviour): plain headless version.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;          // Awake has run (built-in components: marked awake when first active)

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; }

        /// <summary>Built-in components' own wake-up (ParticleSystem's play on awake); once, when first active.</summary>
        internal virtual void EngineAwake() { }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();

        /// <summary>Built-in behaviours' own reaction to being disabled, deactivated or destroyed.</summary>
        internal virtual void EngineDisable() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledValue = true;
        internal bool m_OnEnableCalled;   // OnEnable ran and OnDisable has not yet

        /// <summary>Enabling / disabling calls OnEnable / OnDisable when the object is active.</summary>
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => enabledValue && !m_Destroyed && m_GameObject.activeInHierarchy;
    }
}
