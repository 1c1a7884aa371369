// Stand-in for Unity's rendering, animation, particle and audio types: they keep what is set on them and draw,
// play or sound nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Values set on these types are kept in fields and dictionaries, so they read back. Where
    /// Unity gives null for an unknown name, these stubs make a new object. Shader.Find,
    /// AudioMixer.FindSnapshot, the Animation indexer and GetClip all do this. FindSnapshot gives a
    /// distinct snapshot on each call, even for the same name.
    /// </summary>
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        internal Material() { }

        public Shader shader { get; set; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public Texture GetTexture(string name) { object v; return m_Values.TryGetValue(name, out v) ? (Texture)v : null; }
    }

    public enum TextureFormat { ARGB32 = 5 }
    public enum FilterMode { Trilinear = 2 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) { Resize(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D() : this(2, 2) { }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            m_Pixels = new Color[w * h];
        }

        /// <summary>
        /// Coordinates outside the texture are dropped here, unlike Unity, which clamps or repeats
        /// them according to the texture's wrap mode.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>Image files are not decoded: the texture keeps its size, and a non-empty file counts as read.</summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }
        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        /// <summary>
        /// The submesh index is ignored and every call replaces the one triangle list, unlike
        /// Unity, which keeps a separate list per submesh.
        /// </summary>
        public void SetTriangles(List<int> inTriangles, int submesh) { triangles = inTriangles.ToArray(); }
        /// <summary>
        /// Only channel 0 of Vector2 UVs is kept, and the Vector3 overload drops its data, unlike
        /// Unity, which stores either kind in the channel given.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); }
        public void SetUVs(int channel, List<Vector3> uvs) { }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        /// <summary>As in Unity, a filter with no mesh makes an empty one when its mesh is asked for.</summary>
        public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }
        public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
        /// <summary>
        /// Reading materials or material returns the shared array and shared material themselves.
        /// Unity instead gives each renderer its own copies on first access.
        /// </summary>
        public Material[] materials { get { return m_Materials; } set { sharedMaterials = value; } }
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public int positionCount { get { return m_Positions.Length; } set { Array.Resize(ref m_Positions, value); } }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    /// <summary>A perspective camera over a 1280x720 screen: its projections are computed, nothing is drawn.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.CompareTag("MainCamera") && c.isActiveAndEnabled)
                        return c;
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            float halfW = halfH * aspect;
            if (Mathf.Abs(halfH) < 1E-6f)
                return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(0.5f + local.x / halfW * 0.5f, 0.5f + local.y / halfH * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public enum WrapMode { Once = 1, Loop = 2 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }
    public enum AnimationBlendMode { Blend = 0 }
    public enum PlayMode { StopSameLayer = 0 }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events.Clear(); m_Events.AddRange(value); }
        }
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    public class AnimationState
    {
        public bool enabled { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationClip clip { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        string m_Playing;

        public AnimationCullingType cullingType { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get { return m_Playing != null; } }
        /// <summary>The clip playing now, for the player's show.</summary>
        public string playing { get { return m_Playing; } }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(name, out s))
                    m_States[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        /// <summary>
        /// Only the name is recorded, and the fade length is ignored. isPlaying therefore stays
        /// true until Stop, even for a WrapMode.Once clip, which Unity ends at its length.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { m_Playing = animation; }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
        public bool IsPlaying(string name) { return m_Playing == name; }
        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            if (s.clip == null)
                s.clip = new AnimationClip { name = name };
            return s.clip;
        }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public bool loop { get { return m_System.loop; } set { m_System.loop = value; } }
        }

        internal float m_StartTime = Time.time;

        public MainModule main { get { return new MainModule(this); } }
        /// <summary>Plays from when its object becomes active (Unity's play on awake) for its duration, or on if it loops.</summary>
        public bool isStopped { get { return !loop && Time.time - m_StartTime >= duration; } }
        public bool loop { get; set; }
        /// <summary>Seconds it plays (settable in a prefab: <c>ParticleSystem(duration=10)</c>); a second unless set.</summary>
        public float duration { get; set; } = 1f;
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public enum AudioRolloffMode { Linear = 1 }

    public class AudioSource : Behaviour
    {
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public int priority { get; set; } = 128;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public void Play() { }
        public void Pause() { }
    }

    public class AudioListener : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here. Unity's CreateInstance also calls the new object's Awake
        /// and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; set; } = new AudioMixer();
    }

    public class AudioMixer : Object
    {
        public AudioMixerSnapshot current { get; private set; }

        public AudioMixerSnapshot FindSnapshot(string name) { return new AudioMixerSnapshot { name = name, m_Mixer = this }; }

        internal void Transition(AudioMixerSnapshot snapshot) { current = snapshot; }
    }

    public class AudioMixerSnapshot : Object
    {
        internal AudioMixer m_Mixer;

        /// <summary>
        /// The mixer's current snapshot switches at once and timeToReach is ignored, unlike Unity,
        /// which blends over that time.
        /// </summary>
        public void TransitionTo(float timeToReach) { m_Mixer.Transition(this); }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
    }

    /// <summary>No navmesh is baked: a navmesh raycast meets nothing.</summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition) };
            return false;
        }
    }
}
