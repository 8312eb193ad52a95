using System;
using System.Collections.Generic;
using UnityEngine;

public class GameShapeProxy : GameShapeProxyBase
{
    public bool ShapeDropInterpActive { get; }
    public void EvaluateProxyVisibility() { throw new NotImplementedException(); }
    public bool EvaluateProxyVisibility(Dictionary<GameShape, bool> occluders) { throw new NotImplementedException(); }
    public bool IsOccluding(bool a0, bool a1) { throw new NotImplementedException(); }
    public bool IsProxyRendererEnabled() { throw new NotImplementedException(); }
    public bool IsProxyVisible() { throw new NotImplementedException(); }
}
