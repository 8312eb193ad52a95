// Stand-in for Unity's UnityEngine (Input, Touch, KeyCode), written for this project; the host queues the input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal enum EventKind
        {
            KeyDown,
            KeyUp,
            MouseDown,
            MouseUp,
            TouchBegin,
            TouchMove,
            TouchEnd
        }

        internal struct QueuedEvent
        {
            public EventKind kind;
            public KeyCode key;
            public int button;
            public Vector3 position;
            public int fingerId;
        }

        private class TouchState
        {
            public Touch touch;
            public Vector2 startPosition;
            public float lastEventTime;
        }

        private static readonly List<QueuedEvent> queue = new List<QueuedEvent>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly bool[] mouseHeld = new bool[7];
        private static readonly bool[] mouseDown = new bool[7];
        private static readonly bool[] mouseUp = new bool[7];
        private static readonly List<TouchState> touchStates = new List<TouchState>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static Vector3 mousePos;
        private static Touch[] currentTouches = new Touch[0];

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;

        public static Vector3 mousePosition
        {
            get { return mousePos; }
        }

        public static bool anyKey
        {
            get { return held.Count > 0 || Array.Exists(mouseHeld, b => b) || touchStates.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return down.Count > 0 || Array.Exists(mouseDown, b => b); }
        }

        public static bool GetKey(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6)
            {
                return mouseHeld[key - KeyCode.Mouse0];
            }
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6)
            {
                return mouseDown[key - KeyCode.Mouse0];
            }
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6)
            {
                return mouseUp[key - KeyCode.Mouse0];
            }
            return up.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(KeyFromName(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(KeyFromName(name));
        }

        private static KeyCode KeyFromName(string name)
        {
            KeyCode k;
            string compact = name.Replace(" ", "");
            if (name.Length == 1 && char.IsDigit(name[0]))
            {
                return KeyCode.Alpha0 + (name[0] - '0');
            }
            if (Enum.TryParse(compact, true, out k))
            {
                return k;
            }
            if (compact.StartsWith("[") && compact.EndsWith("]") && compact.Length == 3 && char.IsDigit(compact[1]))
            {
                return KeyCode.Keypad0 + (compact[1] - '0');
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < mouseHeld.Length && mouseHeld[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < mouseDown.Length && mouseDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < mouseUp.Length && mouseUp[button];
        }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        public static bool GetButton(string buttonName)
        {
            return GetAxis(buttonName) != 0f;
        }

        public static int touchCount
        {
            get { return currentTouches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])currentTouches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return currentTouches[index];
        }

        // ---------------- host side

        internal static void Enqueue(QueuedEvent e)
        {
            queue.Add(e);
        }

        internal static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        private static string Channel(QueuedEvent e)
        {
            switch (e.kind)
            {
                case EventKind.KeyDown:
                case EventKind.KeyUp:
                    return "k" + (int)e.key;
                case EventKind.MouseDown:
                case EventKind.MouseUp:
                    return "m" + e.button;
                default:
                    return "t" + e.fingerId;
            }
        }

        // Applies the queued events for this frame: each key, button or finger takes at most one event
        // per frame; the queue stops at the first event whose channel already changed this frame.
        internal static void BeginFrame()
        {
            for (int i = 0; i < touchStates.Count; i++)
            {
                TouchState s = touchStates[i];
                if (s.touch.phase == TouchPhase.Ended || s.touch.phase == TouchPhase.Canceled)
                {
                    touchStates.RemoveAt(i);
                    i--;
                    continue;
                }
                Touch t = s.touch;
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                s.touch = t;
            }
            HashSet<string> used = new HashSet<string>();
            int applied = 0;
            foreach (QueuedEvent e in queue)
            {
                if (!used.Add(Channel(e)))
                {
                    break;
                }
                Apply(e);
                applied++;
            }
            queue.RemoveRange(0, applied);
            List<Touch> list = new List<Touch>();
            foreach (TouchState s in touchStates)
            {
                list.Add(s.touch);
            }
            currentTouches = list.ToArray();
        }

        private static void Apply(QueuedEvent e)
        {
            switch (e.kind)
            {
                case EventKind.KeyDown:
                    if (held.Add(e.key))
                    {
                        down.Add(e.key);
                    }
                    break;
                case EventKind.KeyUp:
                    if (held.Remove(e.key))
                    {
                        up.Add(e.key);
                    }
                    break;
                case EventKind.MouseDown:
                    mousePos = e.position;
                    if (!mouseHeld[e.button])
                    {
                        mouseHeld[e.button] = true;
                        mouseDown[e.button] = true;
                    }
                    break;
                case EventKind.MouseUp:
                    mousePos = e.position;
                    if (mouseHeld[e.button])
                    {
                        mouseHeld[e.button] = false;
                        mouseUp[e.button] = true;
                    }
                    break;
                case EventKind.TouchBegin:
                    {
                        touchStates.RemoveAll(s => s.touch.fingerId == e.fingerId);
                        Vector2 p = new Vector2(e.position.x, e.position.y);
                        TouchState s2 = new TouchState();
                        s2.startPosition = p;
                        s2.lastEventTime = Time.time;
                        s2.touch = new Touch { fingerId = e.fingerId, position = p, rawPosition = p, deltaPosition = Vector2.zero, deltaTime = 0f, tapCount = 1, phase = TouchPhase.Began };
                        touchStates.Add(s2);
                        break;
                    }
                case EventKind.TouchMove:
                case EventKind.TouchEnd:
                    {
                        TouchState s = touchStates.Find(x => x.touch.fingerId == e.fingerId);
                        if (s == null)
                        {
                            break;
                        }
                        Touch t = s.touch;
                        Vector2 p = e.kind == EventKind.TouchMove ? new Vector2(e.position.x, e.position.y) : t.position;
                        t.deltaPosition = p - t.position;
                        t.deltaTime = Time.time - s.lastEventTime;
                        t.position = p;
                        t.phase = e.kind == EventKind.TouchMove ? TouchPhase.Moved : TouchPhase.Ended;
                        t.tapCount = 1;
                        s.lastEventTime = Time.time;
                        s.touch = t;
                        break;
                    }
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            Array.Clear(mouseDown, 0, mouseDown.Length);
            Array.Clear(mouseUp, 0, mouseUp.Length);
        }

        internal static void Reset()
        {
            queue.Clear();
            held.Clear();
            down.Clear();
            up.Clear();
            Array.Clear(mouseHeld, 0, mouseHeld.Length);
            Array.Clear(mouseDown, 0, mouseDown.Length);
            Array.Clear(mouseUp, 0, mouseUp.Length);
            touchStates.Clear();
            axes.Clear();
            mousePos = Vector3.zero;
            currentTouches = new Touch[0];
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        F13 = 294,
        F14 = 295,
        F15 = 296,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        RightCommand = 309,
        RightApple = 309,
        LeftCommand = 310,
        LeftApple = 310,
        LeftWindows = 311,
        RightWindows = 312,
        AltGr = 313,
        Help = 315,
        Print = 316,
        SysReq = 317,
        Break = 318,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329
    }
}
