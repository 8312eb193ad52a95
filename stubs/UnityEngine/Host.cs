// Stand-in for Unity's UnityEngine (the host side: what the Unity player would do; used by the console player and the tests), written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        // ---------------- scenes and frames

        // Set by the player: creates the objects of the named scene (on LoadLevel, after the old objects are gone).
        public static Action<string> SceneSetup;

        public static void StartScene(string name)
        {
            Scene.LoadLevelNow(name);
        }

        public static void RunFrame()
        {
            Scene.RunFrame();
        }

        public static float FixedDeltaTime = 1f / 30f;

        public static void Seed(int seed)
        {
            Random.Seed(seed);
        }

        public static RuntimePlatform Platform = RuntimePlatform.Android;

        public static bool IsEditor;

        public static string PrefsPath = "PlayerPrefs.json";

        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static TextWriter Log = Console.Out;

        // Exceptions thrown by the game's messages, coroutines and invokes. As in Unity, each is logged
        // (an "Error: " line) and the frame goes on.
        internal static void ReportException(Exception e)
        {
            Log.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
            {
                string trimmed = line.TrimEnd('\r');
                if (trimmed.Contains(" System.Reflection.") || trimmed.Contains(" InvokeStub_") || trimmed.Trim().Length == 0)
                {
                    continue;
                }
                Log.WriteLine(trimmed);
            }
        }

        // ---------------- input (takes effect in the next frame)

        public static void PressKey(KeyCode k)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.KeyDown, key = k });
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.KeyUp, key = k });
        }

        public static void HoldKey(KeyCode k)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.KeyDown, key = k });
        }

        public static void ReleaseKey(KeyCode k)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.KeyUp, key = k });
        }

        public static void MouseDown(Vector3 screenPos, int button = 0)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.MouseDown, button = button, position = screenPos });
        }

        public static void MouseUp(Vector3 screenPos, int button = 0)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.MouseUp, button = button, position = screenPos });
        }

        public static void TouchBegin(int fingerId, Vector2 pos)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.TouchBegin, fingerId = fingerId, position = pos });
        }

        public static void TouchMove(int fingerId, Vector2 pos)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.TouchMove, fingerId = fingerId, position = pos });
        }

        public static void TouchEnd(int fingerId)
        {
            Input.Enqueue(new Input.QueuedEvent { kind = Input.EventKind.TouchEnd, fingerId = fingerId });
        }

        // ---------------- IMGUI

        // Asks for a click on the IMGUI button or toggle with exactly this text in the next OnGUI pass.
        public static void ClickGui(string text)
        {
            GUI.pendingClicks.Add(text ?? "");
        }

        // The label and control texts drawn in the last OnGUI pass.
        public static List<string> GuiTexts
        {
            get { return GUI.texts; }
        }

        // ---------------- application events

        public static void ApplicationPause(bool paused)
        {
            Scene.SendToAll("OnApplicationPause", paused, true);
        }

        // As the Unity player quits, every object is destroyed after OnApplicationQuit (OnDestroy is called), then the
        // PlayerPrefs are written to disk.
        public static void ApplicationQuit()
        {
            Scene.SendToAll("OnApplicationQuit", null, false);
            foreach (GameObject go in Scene.LiveObjects())
            {
                if (!go.isDestroyed && go.transform.parentTransform == null)
                {
                    Scene.DestroyNow(go);
                }
            }
            PlayerPrefs.Save();
        }

        // ---------------- objects

        public static IEnumerable<GameObject> AllGameObjects()
        {
            return Scene.LiveObjects();
        }

        public static string PathOf(GameObject go)
        {
            StringBuilder sb = new StringBuilder(go.name);
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                sb.Insert(0, t.name + "/");
            }
            return sb.ToString();
        }

        // "PATH[N]": the Nth object at that path, where several share it (the items of a list); counting only the
        // active ones when asked.
        public static GameObject FindByPath(string path, bool activeOnly = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            int bracket = path.EndsWith("]") ? path.LastIndexOf('[') : -1;
            int nth = bracket > 0 ? int.Parse(path.Substring(bracket + 1, path.Length - bracket - 2)) : 1;
            string[] parts = (bracket > 0 ? path.Substring(0, bracket) : path).Trim('/').Split('/');
            foreach (GameObject go in Scene.LiveObjects())
            {
                if (Scene.MatchesPath(go, parts, true) && (!activeOnly || go.activeInHierarchy) && --nth == 0)
                {
                    return go;
                }
            }
            return null;
        }

        // ---------------- tests

        public static void Reset()
        {
            Scene.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Input.Reset();
            GUI.Reset();
            Time.Reset();
            Application.Reset();
            Shader.Reset();
            QualitySettings.Reset();
            Random.Seed(0);
            Platform = RuntimePlatform.Android;
            IsEditor = false;
            FixedDeltaTime = 1f / 30f;
            Log = Console.Out;
            Screen.widthValue = 1024;
            Screen.heightValue = 768;
        }
    }
}
