using System;
using UnityEngine;

public static class InterpHelpers
{
    public static float Smerp(float a, float b, float t) { throw new NotImplementedException(); }
    public static Vector3 Smerp(Vector3 a, Vector3 b, float t) { throw new NotImplementedException(); }
}
