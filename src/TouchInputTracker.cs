using System;
using UnityEngine;

public class TouchInputTracker : CoreMonoBehaviour
{
    public MyTouchInfo[] TouchData { get; }
    public float TrackedTapDragThreshold { get; set; }
    public bool GetTouchDataForFingerID(int id, out MyTouchInfo info) { throw new NotImplementedException(); }
    public void UpdateTouchDataForFrame() { throw new NotImplementedException(); }
}
