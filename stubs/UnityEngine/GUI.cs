// Stand-in for Unity's UnityEngine (IMGUI: GUI, GUILayout, GUISkin, GUIStyle, GUIContent), written for this project.
// Nothing is drawn: the texts of the controls are recorded, and a click the host asked for is delivered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2
    }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;

        public GUIStyleState()
        {
        }

        internal GUIStyleState Copy()
        {
            GUIStyleState s = new GUIStyleState();
            s.background = background;
            s.textColor = textColor;
            return s;
        }
    }

    [Serializable]
    public class GUIStyle
    {
        [SerializeField] private string m_Name = "";
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public GUIStyleState focused = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState();
        public GUIStyleState onHover = new GUIStyleState();
        public GUIStyleState onActive = new GUIStyleState();
        public GUIStyleState onFocused = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public bool richText = true;
        public bool stretchWidth = true;
        public bool stretchHeight;
        public float fixedWidth;
        public float fixedHeight;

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
            hover = other.hover.Copy();
            active = other.active.Copy();
            focused = other.focused.Copy();
            onNormal = other.onNormal.Copy();
            onHover = other.onHover.Copy();
            onActive = other.onActive.Copy();
            onFocused = other.onFocused.Copy();
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            richText = other.richText;
            stretchWidth = other.stretchWidth;
            stretchHeight = other.stretchHeight;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
        }

        internal GUIStyle(string name)
        {
            m_Name = name;
        }

        public string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static GUIStyle none
        {
            get { return new GUIStyle("none"); }
        }

        public Vector2 CalcSize(GUIContent content)
        {
            string text = content == null ? "" : content.text ?? "";
            return new Vector2(text.Length * 8f, 20f);
        }

        public float CalcHeight(GUIContent content, float width)
        {
            return 20f;
        }

        public static implicit operator GUIStyle(string str)
        {
            return GUI.skin.GetStyle(str);
        }
    }

    [Serializable]
    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";

        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public GUIContent(string text, Texture image)
        {
            this.text = text;
            this.image = image;
        }

        public GUIContent(string text, string tooltip)
        {
            this.text = text;
            this.tooltip = tooltip;
        }

        public GUIContent(Texture image)
        {
            this.image = image;
        }

        public GUIContent(GUIContent src)
        {
            text = src.text;
            image = src.image;
            tooltip = src.tooltip;
        }

        public static GUIContent none
        {
            get { return new GUIContent(""); }
        }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle box = new GUIStyle("box");
        public GUIStyle button = new GUIStyle("button");
        public GUIStyle toggle = new GUIStyle("toggle");
        public GUIStyle label = new GUIStyle("label");
        public GUIStyle textField = new GUIStyle("textfield");
        public GUIStyle textArea = new GUIStyle("textarea");
        public GUIStyle window = new GUIStyle("window");
        public GUIStyle horizontalSlider = new GUIStyle("horizontalslider");
        public GUIStyle horizontalSliderThumb = new GUIStyle("horizontalsliderthumb");
        public GUIStyle verticalSlider = new GUIStyle("verticalslider");
        public GUIStyle verticalSliderThumb = new GUIStyle("verticalsliderthumb");
        public GUIStyle horizontalScrollbar = new GUIStyle("horizontalscrollbar");
        public GUIStyle horizontalScrollbarThumb = new GUIStyle("horizontalscrollbarthumb");
        public GUIStyle verticalScrollbar = new GUIStyle("verticalscrollbar");
        public GUIStyle verticalScrollbarThumb = new GUIStyle("verticalscrollbarthumb");
        public GUIStyle scrollView = new GUIStyle("scrollview");
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s = FindStyle(styleName);
            if (s == null)
            {
                Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
                return GUIStyle.none;
            }
            return s;
        }

        public GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle s in new[] { box, button, toggle, label, textField, textArea, window, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb, horizontalScrollbar, horizontalScrollbarThumb, verticalScrollbar, verticalScrollbarThumb, scrollView })
            {
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return s;
                }
            }
            foreach (GUIStyle s in customStyles)
            {
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return s;
                }
            }
            return null;
        }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly object value;

        internal GUILayoutOption(string kind, object value)
        {
            this.kind = kind;
            this.value = value;
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        private static GUISkin defaultSkin;
        private static GUISkin currentSkin;

        // Clicks asked for by the host, consumed by the first control drawn with that text.
        internal static readonly List<string> pendingClicks = new List<string>();
        internal static readonly List<string> texts = new List<string>();
        private static readonly List<string> clicksThisPass = new List<string>();

        public static bool enabled { get; set; } = true;
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static int depth { get; set; }
        public static bool changed { get; set; }
        public static string tooltip { get; set; } = "";
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static GUISkin skin
        {
            get
            {
                if (currentSkin == null)
                {
                    if (defaultSkin == null)
                    {
                        defaultSkin = (GUISkin)ScriptableObject.CreateRaw(typeof(GUISkin));
                        defaultSkin.name = "GameSkin";
                    }
                    return defaultSkin;
                }
                return currentSkin;
            }
            set { currentSkin = value; }
        }

        internal static void Reset()
        {
            pendingClicks.Clear();
            texts.Clear();
            clicksThisPass.Clear();
            currentSkin = null;
            defaultSkin = null;
            ResetState();
        }

        private static void ResetState()
        {
            enabled = true;
            color = Color.white;
            backgroundColor = Color.white;
            contentColor = Color.white;
            depth = 0;
            changed = false;
            matrix = Matrix4x4.identity;
        }

        internal static void BeginPass()
        {
            texts.Clear();
            clicksThisPass.Clear();
            clicksThisPass.AddRange(pendingClicks);
            pendingClicks.Clear();
            ResetState();
            currentSkin = null;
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
            changed = true;
            return true;
        }

        private static string TextOf(GUIContent content)
        {
            return content == null ? "" : content.text ?? "";
        }

        public static void Label(Rect position, string text)
        {
            Record(text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record(text);
        }

        public static void Label(Rect position, GUIContent content)
        {
            Record(TextOf(content));
        }

        public static void Label(Rect position, GUIContent content, GUIStyle style)
        {
            Record(TextOf(content));
        }

        public static void Label(Rect position, Texture image)
        {
        }

        public static void Box(Rect position, string text)
        {
            Record(text);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Record(text);
        }

        public static void Box(Rect position, GUIContent content)
        {
            Record(TextOf(content));
        }

        public static void Box(Rect position, GUIContent content, GUIStyle style)
        {
            Record(TextOf(content));
        }

        public static void Box(Rect position, Texture image)
        {
        }

        public static bool Button(Rect position, string text)
        {
            return TakeClick(text);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return TakeClick(text);
        }

        public static bool Button(Rect position, GUIContent content)
        {
            return TakeClick(TextOf(content));
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            return TakeClick(TextOf(content));
        }

        public static bool Button(Rect position, Texture image)
        {
            return false;
        }

        public static bool RepeatButton(Rect position, string text)
        {
            return TakeClick(text);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            return TakeClick(text) ? !value : value;
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            return TakeClick(text) ? !value : value;
        }

        public static bool Toggle(Rect position, bool value, GUIContent content)
        {
            return TakeClick(TextOf(content)) ? !value : value;
        }

        public static int Toolbar(Rect position, int selected, string[] texts)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (TakeClick(texts[i]))
                {
                    selected = i;
                }
            }
            return selected;
        }

        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            return Toolbar(position, selected, texts);
        }

        public static string TextField(Rect position, string text)
        {
            Record(text);
            return text;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            Record(text);
            return text;
        }

        public static string TextArea(Rect position, string text)
        {
            Record(text);
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return value;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
        {
            return value;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
        }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
        }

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

        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content)
        {
            return Window(id, clientRect, func, TextOf(content));
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content, GUIStyle style)
        {
            return Window(id, clientRect, func, TextOf(content));
        }

        public static void DragWindow()
        {
        }

        public static void DragWindow(Rect position)
        {
        }

        public static void FocusWindow(int windowID)
        {
        }

        public static void BringWindowToFront(int windowID)
        {
        }

        public static void BeginGroup(Rect position)
        {
        }

        public static void BeginGroup(Rect position, string text)
        {
            Record(text);
        }

        public static void EndGroup()
        {
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static void SetNextControlName(string name)
        {
        }

        public static void FocusControl(string name)
        {
        }
    }

    public static class GUILayout
    {
        private static string TextOf(GUIContent content)
        {
            return content == null ? "" : content.text ?? "";
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Record(text);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record(text);
        }

        public static void Label(GUIContent content, params GUILayoutOption[] options)
        {
            GUI.Record(TextOf(content));
        }

        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record(TextOf(content));
        }

        public static void Label(Texture image, params GUILayoutOption[] options)
        {
        }

        public static void Box(string text, params GUILayoutOption[] options)
        {
            GUI.Record(text);
        }

        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record(text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text);
        }

        public static bool Button(GUIContent content, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(TextOf(content));
        }

        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(TextOf(content));
        }

        public static bool Button(Texture image, params GUILayoutOption[] options)
        {
            return false;
        }

        public static bool RepeatButton(string text, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text) ? !value : value;
        }

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text) ? !value : value;
        }

        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
        {
            return GUI.Toolbar(new Rect(), selected, texts);
        }

        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            return GUI.Toolbar(new Rect(), selected, texts);
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            GUI.Record(text);
            return text;
        }

        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            GUI.Record(text);
            return text;
        }

        public static string TextArea(string text, params GUILayoutOption[] options)
        {
            GUI.Record(text);
            return text;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static void Space(float pixels)
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static void BeginArea(Rect screenRect)
        {
        }

        public static void BeginArea(Rect screenRect, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                GUI.Record(text);
            }
        }

        public static void BeginArea(Rect screenRect, string text, GUIStyle style)
        {
            BeginArea(screenRect, text);
        }

        public static void BeginArea(Rect screenRect, GUIStyle style)
        {
        }

        public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style)
        {
            BeginArea(screenRect, TextOf(content));
        }

        public static void EndArea()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style)
        {
            return scrollPosition;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption("Width", width);
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption("Height", height);
        }

        public static GUILayoutOption MinWidth(float minWidth)
        {
            return new GUILayoutOption("MinWidth", minWidth);
        }

        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption("MaxWidth", maxWidth);
        }

        public static GUILayoutOption MinHeight(float minHeight)
        {
            return new GUILayoutOption("MinHeight", minHeight);
        }

        public static GUILayoutOption MaxHeight(float maxHeight)
        {
            return new GUILayoutOption("MaxHeight", maxHeight);
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption("ExpandWidth", expand);
        }

        public static GUILayoutOption ExpandHeight(bool expand)
        {
            return new GUILayoutOption("ExpandHeight", expand);
        }
    }

    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m.m00 = 1f;
                m.m11 = 1f;
                m.m22 = 1f;
                m.m33 = 1f;
                return m;
            }
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 x = q * new Vector3(s.x, 0f, 0f);
            Vector3 y = q * new Vector3(0f, s.y, 0f);
            Vector3 z = q * new Vector3(0f, 0f, s.z);
            Matrix4x4 m = new Matrix4x4();
            m.m00 = x.x; m.m01 = y.x; m.m02 = z.x; m.m03 = pos.x;
            m.m10 = x.y; m.m11 = y.y; m.m12 = z.y; m.m13 = pos.y;
            m.m20 = x.z; m.m21 = y.z; m.m22 = z.z; m.m23 = pos.z;
            m.m33 = 1f;
            return m;
        }

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return new Vector3(
                m00 * p.x + m01 * p.y + m02 * p.z + m03,
                m10 * p.x + m11 * p.y + m12 * p.z + m13,
                m20 * p.x + m21 * p.y + m22 * p.z + m23);
        }

        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                m00 * v.x + m01 * v.y + m02 * v.z,
                m10 * v.x + m11 * v.y + m12 * v.z,
                m20 * v.x + m21 * v.y + m22 * v.z);
        }
    }
}
