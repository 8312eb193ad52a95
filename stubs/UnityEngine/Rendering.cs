// Stand-in for Unity's UnityEngine (rendering, audio, animation, particles: data holders that keep what is set), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // No material comes from an asset here (no art), so none is shared: material is sharedMaterial, a blank one
        // of the renderer's own where the art (a material of the prefab) is left out.
        public Material sharedMaterial;

        public Material material
        {
            get { return sharedMaterial ?? (sharedMaterial = new Material()); }
            set { sharedMaterial = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public float endWidth = 1f;
        // Unity's LineRenderer starts with two positions.
        public List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.forward };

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
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

        public int maximumLOD = 1000;

        private Shader()
        {
        }

        // Every shader name is known; the same name gives the same Shader.
        public static Shader Find(string name)
        {
            // Unlike Unity, where Find returns null when no shader of that name is available, this
            // stub makes and remembers a Shader for any name, so callers never see null here.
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

        internal static void Reset()
        {
            shaders.Clear();
            globalFloats.Clear();
        }
    }

    public class Material : Object
    {
        [NonSerialized] private Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        [NonSerialized] private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        [NonSerialized] private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        internal Material()
        {
        }

        public Material(Material source)
        {
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            name = source.name;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        /// <summary>
        /// This stub has only a setter, while Unity's mainTextureOffset can also be read.
        /// </summary>
        public Vector2 mainTextureOffset
        {
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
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

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetTextureOffset(string propertyName, Vector2 value)
        {
            offsets[propertyName] = value;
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

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool mute;

        /// <summary>
        /// This stub plays no sound and ignores volumeScale, where Unity plays the clip once at the
        /// source's volume scaled by volumeScale. It only writes the clip's name to the host log,
        /// and a null clip writes nothing.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                Host.Log.WriteLine("AudioSource.PlayOneShot: " + clip.name);
            }
        }
    }

    public enum WrapMode
    {
        Loop = 2,
        Default = 0
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public WrapMode wrapMode { get; set; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        [NonSerialized] private AnimationState state;

        // The one state, of the clip.
        public AnimationState this[string name]
        {
            get
            {
                if (clip == null || clip.name != name)
                {
                    return null;
                }
                return state ?? (state = new AnimationState());
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            if (this[animation] == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            Host.Log.WriteLine("Animation.Play: " + animation);
            return true;
        }

        /// <summary>
        /// This stub ignores fadeLength and plays the clip at once through Play, while Unity blends
        /// from the current animation to this one over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        /// <summary>
        /// This stub ignores the queue mode and starts the clip at once. It returns the animation's
        /// single state. Unity waits for the other animations under CompleteOthers, and it returns
        /// a new state of its own for the queued play.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            return Play(animation) ? this[animation] : null;
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return PlayQueued(animation, queue);
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }
}
