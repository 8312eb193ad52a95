// Stand-in for Unity's UnityEngine (Application, Screen, QualitySettings, Handheld, Debug, Gizmos), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        internal static string loadedLevelNameValue = "";
        internal static int loadedLevelValue = -1;
        internal static float levelLoadTime;
        private static readonly List<string> levelNames = new List<string>();

        public static bool isEditor
        {
            get { return Host.IsEditor; }
        }

        public static RuntimePlatform platform
        {
            get { return Host.Platform; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return Host.Platform == RuntimePlatform.Android || Host.Platform == RuntimePlatform.IPhonePlayer; }
        }

        public static string loadedLevelName
        {
            get { return loadedLevelNameValue; }
        }

        public static int loadedLevel
        {
            get { return loadedLevelValue; }
        }

        public static bool isLoadingLevel
        {
            get { return Scene.pendingLevel != null; }
        }

        public static string persistentDataPath
        {
            get { return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Host.PrefsPath)); }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        // Levels get an index in the order they are first loaded (there is no build settings list).
        internal static int LevelIndex(string name)
        {
            int i = levelNames.IndexOf(name);
            if (i < 0)
            {
                levelNames.Add(name);
                i = levelNames.Count - 1;
            }
            return i;
        }

        internal static void Reset()
        {
            loadedLevelNameValue = "";
            loadedLevelValue = -1;
            levelLoadTime = 0f;
            levelNames.Clear();
        }

        public static void LoadLevel(string name)
        {
            Scene.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= levelNames.Count)
            {
                Debug.LogError("Application.LoadLevel: no level with index " + index);
                return;
            }
            LoadLevel(levelNames[index]);
        }

        public static void OpenURL(string url)
        {
            Host.Log.WriteLine("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Host.Log.WriteLine("Application.Quit");
            Host.QuitRequested = true;
        }
    }

    public enum SystemLanguage
    {
        English = 10,
        Unknown = 42
    }

    public static class Screen
    {
        internal static int widthValue = 1024;
        internal static int heightValue = 768;

        public static int width
        {
            get { return widthValue; }
        }

        public static int height
        {
            get { return heightValue; }
        }

        public static float dpi
        {
            get { return 160f; }
        }

        public static bool fullScreen { get; set; } = true;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static int sleepTimeout { get; set; } = -2;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            widthValue = width;
            heightValue = height;
            fullScreen = fullscreen;
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }

        public static int vSyncCount { get; set; } = 1;

        internal static void Reset()
        {
            antiAliasing = 0;
            vSyncCount = 1;
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path)
        {
            return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor)
        {
            return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Host.Log.WriteLine("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }

        public static void Vibrate()
        {
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message)
        {
            Host.Log.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Host.Log.WriteLine("Warning: " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Host.Log.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Host.Log.WriteLine("Error: " + exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

        public static void Break()
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }

        public static void DrawRay(Ray r)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
