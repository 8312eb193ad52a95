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

    /// <summary>
    /// Only fingerId, position, tapCount and phase exist here, while Unity's Touch also carries
    /// deltaPosition, deltaTime and more.
    /// </summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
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

        private static readonly List<QueuedEvent> queue = new List<QueuedEvent>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly bool[] mouseHeld = new bool[7];
        private static readonly bool[] mouseDown = new bool[7];
        private static readonly bool[] mouseUp = new bool[7];
        private static readonly List<Touch> touches = new List<Touch>();
        private static Vector3 mousePos;

        /// <summary>
        /// Changes only when a queued mouse down or up is applied, since no mouse movement is
        /// delivered; Unity follows the pointer every frame.
        /// </summary>
        public static Vector3 mousePosition
        {
            get { return mousePos; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < mouseDown.Length && mouseDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < mouseUp.Length && mouseUp[button];
        }

        // The player has no axis input (scroll wheel, joystick): every axis rests at 0.
        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // ---------------- host side

        internal static void Enqueue(QueuedEvent e)
        {
            queue.Add(e);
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
        // per frame (a key let go may be pressed again); the queue stops at the first event whose channel
        // already changed this frame.
        internal static void BeginFrame()
        {
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touches.Count; i++)
            {
                Touch t = touches[i];
                t.phase = TouchPhase.Stationary;
                touches[i] = t;
            }
            HashSet<string> used = new HashSet<string>();
            int applied = 0;
            foreach (QueuedEvent e in queue)
            {
                if (used.Contains(Channel(e)))
                {
                    break;
                }
                if (e.kind != EventKind.KeyUp)
                {
                    used.Add(Channel(e));
                }
                Apply(e);
                applied++;
            }
            queue.RemoveRange(0, applied);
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
                    touches.RemoveAll(t => t.fingerId == e.fingerId);
                    // tapCount is always 1 here, while Unity counts quick successive taps.
                    touches.Add(new Touch { fingerId = e.fingerId, position = e.position, tapCount = 1, phase = TouchPhase.Began });
                    break;
                case EventKind.TouchMove:
                case EventKind.TouchEnd:
                    {
                        int i = touches.FindIndex(t => t.fingerId == e.fingerId);
                        if (i >= 0)
                        {
                            Touch t = touches[i];
                            if (e.kind == EventKind.TouchMove)
                            {
                                t.position = e.position;
                            }
                            t.phase = e.kind == EventKind.TouchMove ? TouchPhase.Moved : TouchPhase.Ended;
                            touches[i] = t;
                        }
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
            touches.Clear();
            mousePos = Vector3.zero;
        }
    }

    /// <summary>
    /// Only some of Unity's key codes are declared here, each with the same number Unity gives it.
    /// </summary>
    public enum KeyCode
    {
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Minus = 45,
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
        Equals = 61,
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
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304
    }
}
