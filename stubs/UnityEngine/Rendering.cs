// Stand-in for Unity's UnityEngine (rendering, audio, animation, particles: data holders that keep what is set), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        [NonSerialized] private bool instanced;

        public bool castShadows = true;
        public bool receiveShadows = true;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isVisible
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
                instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set
            {
                m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
                instanced = false;
            }
        }

        // Unity gives each renderer its own copy of its materials on first access.
        public Material material
        {
            get
            {
                Instance();
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                instanced = true;
            }
        }

        private void Instance()
        {
            if (instanced)
            {
                return;
            }
            instanced = true;
            for (int i = 0; i < m_Materials.Length; i++)
            {
                if (m_Materials[i] != null)
                {
                    Material copy = new Material(m_Materials[i]);
                    copy.name = m_Materials[i].name + " (Instance)";
                    m_Materials[i] = copy;
                }
            }
        }

        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        // as in Unity, a new line has two points
        public List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public void SetVertexCount(int count)
        {
            while (positions.Count < count)
            {
                positions.Add(Vector3.zero);
            }
            if (positions.Count > count)
            {
                positions.RemoveRange(count, positions.Count - count);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Count)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public Bounds bounds;

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

        public int maximumLOD = 1000;

        private Shader()
        {
        }

        public static int globalMaximumLOD { get; set; } = 1000;

        public bool isSupported
        {
            get { return true; }
        }

        // Every shader name is known; the same name gives the same Shader.
        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                shaders[name] = s;
            }
            return s;
        }

        public static void SetGlobalFloat(string propertyName, float value)
        {
            globalFloats[propertyName] = value;
        }

        public static float GetGlobalFloat(string propertyName)
        {
            float v;
            return globalFloats.TryGetValue(propertyName, out v) ? v : 0f;
        }

        public static void SetGlobalColor(string propertyName, Color color)
        {
        }

        internal static void Reset()
        {
            shaders.Clear();
            globalFloats.Clear();
            globalMaximumLOD = 1000;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = -1;
        [NonSerialized] private Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        [NonSerialized] private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        [NonSerialized] private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        [NonSerialized] private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
        }

        public Material(string contents)
        {
            shader = Shader.Find("Custom");
        }

        public void CopyPropertiesFromMaterial(Material source)
        {
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        public bool HasProperty(string propertyName)
        {
            return floats.ContainsKey(propertyName) || colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float v;
            return floats.TryGetValue(propertyName, out v) ? v : 0f;
        }

        public void SetInt(string propertyName, int value)
        {
            floats[propertyName] = value;
        }

        public int GetInt(string propertyName)
        {
            return (int)GetFloat(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetVector(string propertyName, Vector4 value)
        {
            colors[propertyName] = value;
        }

        public Vector4 GetVector(string propertyName)
        {
            return GetColor(propertyName);
        }

        public void SetTexture(string propertyName, Texture value)
        {
            textures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 value)
        {
            offsets[propertyName] = value;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }

        public void SetTextureScale(string propertyName, Vector2 value)
        {
            scales[propertyName] = value;
        }

        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 v;
            return scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
        }

        // Interpolates the colors and floats of two materials into this one.
        public void Lerp(Material start, Material end, float t)
        {
            t = Mathf.Clamp01(t);
            HashSet<string> colorNames = new HashSet<string>(start.colors.Keys);
            colorNames.UnionWith(end.colors.Keys);
            foreach (string key in colorNames)
            {
                colors[key] = Color.Lerp(start.GetColor(key), end.GetColor(key), t);
            }
            HashSet<string> floatNames = new HashSet<string>(start.floats.Keys);
            floatNames.UnionWith(end.floats.Keys);
            foreach (string key in floatNames)
            {
                floats[key] = Mathf.Lerp(start.GetFloat(key), end.GetFloat(key), t);
            }
        }
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public int width;
        public int height;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
    }

    public class Texture2D : Texture
    {
        [NonSerialized] private Color[] pixels;

        private Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            name = "";
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
            : this(width, height)
        {
            this.format = format;
        }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        public static Texture2D whiteTexture
        {
            get
            {
                Texture2D t = new Texture2D(4, 4);
                t.name = "white";
                return t;
            }
        }

        public static Texture2D blackTexture
        {
            get
            {
                Texture2D t = new Texture2D(4, 4);
                t.name = "black";
                return t;
            }
        }

        private Color[] Pixels()
        {
            if (pixels == null || pixels.Length != width * height)
            {
                pixels = new Color[Math.Max(0, width * height)];
            }
            return pixels;
        }

        public void SetPixel(int x, int y, Color color)
        {
            Color[] p = Pixels();
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                p[y * width + x] = color;
            }
        }

        public Color GetPixel(int x, int y)
        {
            Color[] p = Pixels();
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                return p[y * width + x];
            }
            return Color.clear;
        }

        public void SetPixels(Color[] colors)
        {
            Color[] p = Pixels();
            Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
        }

        public Color[] GetPixels()
        {
            return (Color[])Pixels().Clone();
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = null;
            return true;
        }
    }

    public class TextAsset : Object
    {
        public string text = "";

        public byte[] bytes
        {
            get { return System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public int samples;
        public int channels = 1;
        public int frequency = 44100;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        [NonSerialized] private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Play(ulong delay)
        {
            Play();
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                Host.Log.WriteLine("AudioSource.PlayOneShot: " + clip.name);
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

        public static bool pause { get; set; }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public class AnimationClip : Object
    {
        public float length;
        public float frameRate = 60f;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        internal float startTime;
        internal bool playing;

        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public bool enabled { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }

        public float length
        {
            get { return clip == null ? 0f : clip.length; }
        }

        public float time
        {
            get { return playing ? (Time.time - startTime) * speed : 0f; }
            set { startTime = Time.time - (speed == 0f ? 0f : value / speed); }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool Running
        {
            get
            {
                if (!playing)
                {
                    return false;
                }
                if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever)
                {
                    return true;
                }
                return time < length;
            }
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool animatePhysics;
        [SerializeField] private List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] private Dictionary<string, AnimationState> states;

        private Dictionary<string, AnimationState> States()
        {
            if (states == null)
            {
                states = new Dictionary<string, AnimationState>();
                if (clip != null)
                {
                    AddState(clip, clip.name);
                }
                foreach (AnimationClip c in clips)
                {
                    if (c != null)
                    {
                        AddState(c, c.name);
                    }
                }
            }
            return states;
        }

        private void AddState(AnimationClip c, string stateName)
        {
            if (states.ContainsKey(stateName))
            {
                return;
            }
            AnimationState s = new AnimationState();
            s.clip = c;
            s.name = stateName;
            s.wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
            states[stateName] = s;
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                return States().TryGetValue(name, out s) ? s : null;
            }
        }

        public int GetClipCount()
        {
            return States().Count;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            States();
            AddState(clip, newName);
        }

        public void RemoveClip(string clipName)
        {
            States().Remove(clipName);
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States().Values)
                {
                    if (s.Running)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.Running;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in States().Values)
            {
                other.playing = false;
                other.enabled = false;
            }
            s.playing = true;
            s.enabled = true;
            s.weight = 1f;
            s.startTime = Time.time;
            Host.Log.WriteLine("Animation.Play: " + animation);
            return true;
        }

        public bool Play(string animation, PlayMode mode)
        {
            return Play(animation);
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Play(animation);
        }

        public AnimationState PlayQueued(string animation)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            return Play(animation) ? this[animation] : null;
        }

        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            return PlayQueued(animation, queue);
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return PlayQueued(animation, queue);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            return PlayQueued(animation, queue);
        }

        public void Stop()
        {
            foreach (AnimationState s in States().Values)
            {
                s.playing = false;
                s.enabled = false;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
            {
                s.playing = false;
                s.enabled = false;
            }
        }

        public void Rewind()
        {
            foreach (AnimationState s in States().Values)
            {
                s.startTime = Time.time;
            }
        }

        public void Sample()
        {
        }

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minSize = 0.1f;
        public float maxSize = 0.1f;
        public float minEnergy = 3f;
        public float maxEnergy = 3f;
        public float minEmission = 50f;
        public float maxEmission = 50f;
        public bool useWorldSpace = true;
        [NonSerialized] private int count;

        public bool enabled { get; set; } = true;

        public int particleCount
        {
            get { return count; }
        }

        public void Emit()
        {
            count += (int)minEmission;
        }

        public void Emit(int count)
        {
            this.count += count;
        }

        public void ClearParticles()
        {
            count = 0;
        }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public bool playOnAwake = true;
        public float duration = 5f;
        public float startDelay;
        public float startLifetime = 5f;
        public float startSpeed = 5f;
        public float startSize = 1f;
        public Color startColor = Color.white;
        public float emissionRate = 10f;
        public bool enableEmission = true;
        public float playbackSpeed = 1f;
        [NonSerialized] private bool playing;
        [NonSerialized] private bool paused;
        [NonSerialized] private int count;

        public bool isPlaying { get { return playing; } }
        public bool isPaused { get { return paused; } }
        public bool isStopped { get { return !playing && !paused; } }
        public int particleCount { get { return count; } }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            playing = true;
            paused = false;
            if (withChildren)
            {
                foreach (ParticleSystem p in ChildSystems())
                {
                    p.Play(false);
                }
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            playing = false;
            paused = false;
            if (withChildren)
            {
                foreach (ParticleSystem p in ChildSystems())
                {
                    p.Stop(false);
                }
            }
        }

        public void Pause()
        {
            playing = false;
            paused = true;
        }

        public void Clear()
        {
            count = 0;
        }

        public void Emit(int count)
        {
            this.count += count;
        }

        public bool IsAlive()
        {
            return playing || count > 0;
        }

        private IEnumerable<ParticleSystem> ChildSystems()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this)
                {
                    yield return p;
                }
            }
        }
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
        public float spotAngle = 30f;
        public int cullingMask = -1;
    }
}
