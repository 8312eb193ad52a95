// Stand-in for Unity's UnityEngine (Application, Screen, QualitySettings, Handheld, Debug, Gizmos), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        internal static string loadedLevelNameValue = "";

        public static bool isEditor
        {
            get { return Host.IsEditor; }
        }

        public static RuntimePlatform platform
        {
            get { return Host.Platform; }
        }

        public static string loadedLevelName
        {
            get { return loadedLevelNameValue; }
        }

        internal static void Reset()
        {
            loadedLevelNameValue = "";
        }

        public static void LoadLevel(string name)
        {
            Scene.pendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            // Only writes the URL to the log; Unity opens it in the system browser.
            Host.Log.WriteLine("Application.OpenURL: " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768 here; Unity reports the real screen or window size.
        /// </summary>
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
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }

        internal static void Reset()
        {
            antiAliasing = 0;
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            // Logs the path and returns true without playing anything; Unity plays the movie.
            Host.Log.WriteLine("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Host.Log.WriteLine("Warning: " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogError(object message)
        {
            Host.Log.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class Gizmos
    {
        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
