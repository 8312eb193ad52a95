using System;
using UnityEngine;

public class GameShapeProxyBase : CoreMonoBehaviour
{
    public void HideProxy(bool hide) { throw new NotImplementedException(); }
    public void HighlightForCombo() { throw new NotImplementedException(); }
    public void SetupInterpForShapeDrop(Vector3 from, Vector3 to, float t) { throw new NotImplementedException(); }
    public void SetupInterpForShapeWithHidePause(Vector3 from, Vector3 to, float t, bool a3, float a4) { throw new NotImplementedException(); }
    public void ShapeMovedToNewAnchorPosition(BoardPosition p) { throw new NotImplementedException(); }
}
