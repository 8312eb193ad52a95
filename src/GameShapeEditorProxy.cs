using System;
using UnityEngine;

public class GameShapeEditorProxy : GameShapeProxyBase
{
    public GameShape GetPrimaryShape() { throw new NotImplementedException(); }
}
