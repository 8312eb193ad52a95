// Stand-in for Unity's UnityEngine (IMGUI: GUI, GUILayout, GUISkin, GUIStyle), written for this project.
// Nothing is drawn: the texts of the controls are recorded, and a click the host asked for is delivered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;

        internal GUIStyleState Copy()
        {
            GUIStyleState s = new GUIStyleState();
            s.background = background;
            return s;
        }
    }

    [Serializable]
    public class GUIStyle
    {
        [SerializeField] private string m_Name = "";
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            if (other == null)
            {
                return;
            }
            m_Name = other.m_Name;
            normal = other.normal.Copy();
        }

        internal GUIStyle(string name)
        {
            m_Name = name;
        }

        public string name
        {
            get { return m_Name; }
        }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle box = new GUIStyle("box");
        public GUIStyle verticalScrollbar = new GUIStyle("verticalscrollbar");
        public GUIStyle verticalScrollbarThumb = new GUIStyle("verticalscrollbarthumb");

        public GUIStyle GetStyle(string styleName)
        {
            // Only these three styles are held, so any other name, including the many in Unity's
            // built-in skin, gives a warning and a new empty style.
            foreach (GUIStyle s in new[] { box, verticalScrollbar, verticalScrollbarThumb })
            {
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return s;
                }
            }
            Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return new GUIStyle();
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        private static GUISkin defaultSkin;

        // Clicks asked for by the host, consumed by the first control drawn with that text.
        internal static readonly List<string> pendingClicks = new List<string>();
        internal static readonly List<string> texts = new List<string>();
        private static readonly List<string> clicksThisPass = new List<string>();

        public static bool enabled { get; set; } = true;
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;

        public static GUISkin skin
        {
            get
            {
                if (defaultSkin == null)
                {
                    defaultSkin = (GUISkin)ScriptableObject.CreateRaw(typeof(GUISkin));
                    defaultSkin.name = "GameSkin";
                }
                return defaultSkin;
            }
        }

        internal static void Reset()
        {
            pendingClicks.Clear();
            texts.Clear();
            clicksThisPass.Clear();
            defaultSkin = null;
            ResetState();
        }

        private static void ResetState()
        {
            enabled = true;
            color = Color.white;
            backgroundColor = Color.white;
        }

        internal static void BeginPass()
        {
            texts.Clear();
            clicksThisPass.Clear();
            clicksThisPass.AddRange(pendingClicks);
            pendingClicks.Clear();
            ResetState();
        }

        internal static void EndPass()
        {
            clicksThisPass.Clear();
        }

        internal static void Record(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                texts.Add(text);
            }
        }

        internal static bool TakeClick(string text)
        {
            Record(text);
            if (!enabled)
            {
                return false;
            }
            int i = clicksThisPass.IndexOf(text ?? "");
            if (i < 0)
            {
                return false;
            }
            clicksThisPass.RemoveAt(i);
            return true;
        }

        public static void Label(Rect position, string text)
        {
            Record(text);
        }

        public static void Box(Rect position, string text)
        {
            Record(text);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Record(text);
        }

        /// <summary>
        /// True only when the host asked for a click on exactly this text for this pass; pointer
        /// input never presses it, unlike Unity.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return TakeClick(text);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            return TakeClick(text) ? !value : value;
        }

        /// <summary>
        /// Empty body: nothing is drawn, unlike Unity, which draws the texture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }

        /// <summary>
        /// The window function runs at once inside this call, and the rect comes back as given,
        /// since nothing can drag the window here.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record(text);
            func(id);
            return clientRect;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            return Window(id, clientRect, func, text);
        }

        public static void FocusWindow(int windowID)
        {
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Record(text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text);
        }

        /// <summary>
        /// The value comes back as passed, because no dragging reaches this stub.
        /// </summary>
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static void Space(float pixels)
        {
        }

        public static void BeginArea(Rect screenRect)
        {
        }

        public static void BeginArea(Rect screenRect, string text, GUIStyle style)
        {
            GUI.Record(text);
        }

        public static void EndArea()
        {
        }

        /// <summary>
        /// The scroll position comes back as passed, because no scrolling reaches this stub.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption MinHeight(float minHeight)
        {
            return new GUILayoutOption();
        }
    }
}
