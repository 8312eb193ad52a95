// Stand-in for Trinkets: MinMaxRange, written for this project.
using System;

namespace Trinkets
{
    // A float range edited in the inspector, with lerps between its ends.
    [Serializable]
    public class MinMaxRange
    {
        public float Min;
        public float Max;

        public MinMaxRange()
        {
        }

        // Where v lies between Min and Max, 0..1 (clamped); 0 when the range is empty.
        public float GetInverseLerpForValue(float v)
        {
            if (Min == Max)
            {
                return 0f;
            }
            return Clamp01((v - Min) / (Max - Min));
        }

        // The value between Min and Max at alpha a (clamped to 0..1).
        public float GetLerpForAlpha(float a)
        {
            return Min + (Max - Min) * Clamp01(a);
        }

        private static float Clamp01(float f)
        {
            return f < 0f ? 0f : (f > 1f ? 1f : f);
        }
    }
}
