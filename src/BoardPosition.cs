using System;
using UnityEngine;

public struct BoardPosition
{
    public int X, Y, Z;
    public BoardPosition(int x, int y, int z) { X = x; Y = y; Z = z; }
    public bool IsZero() { throw new NotImplementedException(); }
    public string ToString(bool a0) { throw new NotImplementedException(); }
    public static bool EqualsXY(BoardPosition a, BoardPosition b) { throw new NotImplementedException(); }
    public static BoardPosition operator +(BoardPosition a, BoardPosition b) { throw new NotImplementedException(); }
    public static BoardPosition operator -(BoardPosition a, BoardPosition b) { throw new NotImplementedException(); }
    public static bool operator ==(BoardPosition a, BoardPosition b) { throw new NotImplementedException(); }
    public static bool operator !=(BoardPosition a, BoardPosition b) { throw new NotImplementedException(); }
    public override bool Equals(object o) { throw new NotImplementedException(); }
    public override int GetHashCode() { throw new NotImplementedException(); }
}
