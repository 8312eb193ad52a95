using UnityEngine;

public static class InterpHelpers
{
	//smooth lerp: eases in and out of the ends (smoothstep of the clamped alpha)
	public static float Smerp(float a, float b, float t)
	{
		return Mathf.Lerp(a, b, SmoothAlpha(t));
	}

	public static Vector3 Smerp(Vector3 a, Vector3 b, float t)
	{
		return Vector3.Lerp(a, b, SmoothAlpha(t));
	}

	private static float SmoothAlpha(float t)
	{
		t = Mathf.Clamp01(t);
		return t * t * (3f - 2f * t);
	}
}
