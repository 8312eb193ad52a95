// Stand-in for Unity's UnityEngine (Time and Random), written for this project.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static float timeValue;
        internal static float deltaTimeValue;
        internal static float unscaledDeltaTimeValue;
        internal static float realtimeValue;
        internal static int frameCountValue;
        private static float timeScaleValue = 1f;

        public static float time { get { return timeValue; } }
        public static float deltaTime { get { return deltaTimeValue; } }
        public static float unscaledDeltaTime { get { return unscaledDeltaTimeValue; } }
        public static float realtimeSinceStartup { get { return realtimeValue; } }
        public static int frameCount { get { return frameCountValue; } }

        public static float timeScale
        {
            get { return timeScaleValue; }
            set
            {
                if (value < 0f)
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                timeScaleValue = value;
            }
        }

        internal static void Reset()
        {
            timeValue = 0f;
            deltaTimeValue = 0f;
            unscaledDeltaTimeValue = 0f;
            realtimeValue = 0f;
            frameCountValue = 0;
            timeScaleValue = 1f;
        }
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from seed 0, so every run gives the same sequence until Seed is
        /// called, unlike Unity, which starts from a different seed on each run.
        /// </summary>
        private static System.Random generator = new System.Random(0);

        internal static void Seed(int seed)
        {
            generator = new System.Random(seed);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
        }

        // Float range: both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // Int range: max excluded (min when max <= min).
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }
    }
}
