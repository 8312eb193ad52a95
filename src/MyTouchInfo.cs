using System;
using UnityEngine;

public class MyTouchInfo
{
    public int ID { get; }
    public bool IsActive { get; }
    public bool IsTap { get; }
    public Touch CurrentFrameTouch { get; }
    public Touch LastFrameTouch { get; }
    public Touch InitialTouch { get; }
    public float GetTouchTimeElapsedSeconds() { throw new NotImplementedException(); }
    public bool IsTapWithCustomThreshold(float f) { throw new NotImplementedException(); }
}
