// Stand-in for the Unity engine (renderers, Animator, ParticleSystem, Camera): plain headless version, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>isVisible: enabled, on an active object, and its bounds overlap the main camera's view
    /// (checked once a frame after LateUpdate; a change sends OnBecameVisible / OnBecameInvisible to the
    /// object's behaviours).</summary>
    public class Renderer : Component
    {
        [SerializeField] bool enabledValue = true;

        public bool enabled { get => enabledValue; set => enabledValue = value; }
        [field: SerializeField] public int sortingOrder { get; set; }
        public bool isVisible { get; private set; }

        /// <summary>World box: the bounds of a collider on this object if there is one, else its own local
        /// rectangle (a sprite's size; 1 x 1 for others) carried through the transform.</summary>
        public virtual Bounds bounds
        {
            get
            {
                var col = GetComponent<Collider2D>();
                if (col != null) return col.bounds;
                Vector2 half = LocalSize * 0.5f;
                return Box(-half, half);
            }
        }
        internal virtual Vector2 LocalSize => Vector2.one;

        // The local rectangle min..max carried to the world, as an axis-aligned box.
        internal Bounds Box(Vector2 min, Vector2 max)
        {
            var b = new Bounds(transform.TransformPoint(min), Vector3.zero);
            b.Encapsulate(transform.TransformPoint(new Vector2(max.x, min.y)));
            b.Encapsulate(transform.TransformPoint(new Vector2(min.x, max.y)));
            b.Encapsulate(transform.TransformPoint(max));
            return b;
        }

        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            Vector3 c = cam != null ? cam.transform.position : Vector3.zero;
            float halfH = cam != null ? cam.orthographicSize : 0, halfW = halfH * (cam != null ? cam.aspect : 0);
            foreach (var go in Engine.objects.ToArray())
                foreach (var comp in go.components.ToArray())
                {
                    if (!(comp is Renderer r) || r.m_Destroyed) continue;
                    bool visible = false;
                    if (cam != null && r.enabled && go.activeInHierarchy)
                    {
                        Bounds b = r.bounds;
                        visible = b.min.x <= c.x + halfW && b.max.x >= c.x - halfW && b.min.y <= c.y + halfH && b.max.y >= c.y - halfH;
                    }
                    if (visible == r.isVisible) continue;
                    r.isVisible = visible;
                    Engine.Send(go, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
                }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    /// <summary>size: the drawn size in local units (a blank sprite is 1 × 1); it gives the bounds when the
    /// object has no collider.</summary>
    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Color colorValue = Color.white;
        [SerializeField] Vector2 sizeValue = Vector2.one;
        public Color color { get => colorValue; set => colorValue = value; }
        public Vector2 size { get => sizeValue; set => sizeValue = value; }
        internal override Vector2 LocalSize => size;
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] positions = new Vector3[0];
        [field: SerializeField] public float startWidth { get; set; } = 1;
        [field: SerializeField] public float endWidth { get; set; } = 1;
        [field: SerializeField] public Color startColor { get; set; } = Color.white;
        [field: SerializeField] public Color endColor { get; set; } = Color.white;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        /// <summary>The box around its points (world space), widened by half the larger width.</summary>
        public override Bounds bounds
        {
            get
            {
                if (positions.Length == 0) return new Bounds(transform.position, Vector3.zero);
                var b = new Bounds(positions[0], Vector3.zero);
                foreach (var p in positions) b.Encapsulate(p);
                float w = Math.Max(startWidth, endWidth);
                b.extents += new Vector3(w / 2, w / 2, 0);
                return b;
            }
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        /// <summary>How long the trail's points last, in seconds.</summary>
        [field: SerializeField] public float time { get; set; } = 5;
    }

    /// <summary>Stores the parameters the scripts set; nothing is animated.</summary>
    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public struct MinMaxCurve
    {
        public float constant;
        public MinMaxCurve(float constant) { this.constant = constant; }
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    /// <summary>Plays from Play until Stop; with main.playOnAwake (default true, as in Unity) it also plays
    /// when it wakes. The modules are views on the system: setting through a copy changes the system.</summary>
    public sealed class ParticleSystem : Component
    {
        [SerializeField] MinMaxCurve rateOverTime = 10;
        [SerializeField] bool playOnAwake = true;

        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool playOnAwake { get => system.playOnAwake; set => system.playOnAwake = value; }
        }

        internal override void EngineAwake() { if (playOnAwake) Play(); }
    }

    /// <summary>Orthographic: it shows orthographicSize world units above and below its position and
    /// orthographicSize × aspect to each side (aspect = Screen.width / Screen.height). Rotation is ignored.</summary>
    public sealed class Camera : Behaviour
    {
        [field: SerializeField] public bool orthographic { get; set; } = true;
        [field: SerializeField] public float orthographicSize { get; set; } = 5;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy)
                        foreach (var c in go.components)
                            if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        /// <summary>Pixels (0,0 bottom left) to world; z of the result = camera z + the given z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * h * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * h, c.z + p.z);
        }

        /// <summary>World to pixels; z of the result = the point's distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize;
            return new Vector3(((p.x - c.x) / (2 * h * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * h) + 0.5f) * Screen.height, p.z - c.z);
        }
    }
}
