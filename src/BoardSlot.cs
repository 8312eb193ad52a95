using System;
using UnityEngine;

public class BoardSlot
{
    public BoardPosition BoardPos { get; set; }
    public bool HasFilledShape() { throw new NotImplementedException(); }
}
