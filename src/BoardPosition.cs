/*
 * Integer board slot coordinate as a value type: X and Y across the board, Z in depth. Equality
 * compares all three axes, while EqualsXY ignores Z, and addition and subtraction work per axis,
 * so (3,2,1) - (1,1,1) gives (2,1,0).
 */
using System;
using UnityEngine;

public struct BoardPosition
{
    public int X, Y, Z;

    public BoardPosition(int x, int y, int z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public bool IsZero()
    {
        return X == 0 && Y == 0 && Z == 0;
    }

    public string ToString(bool xyOnly)
    {
        // For (3,2,1), ToString(true) gives "(3,2)" and ToString() gives "(3,2,1)".
        return xyOnly ? "(" + X + "," + Y + ")" : "(" + X + "," + Y + "," + Z + ")";
    }

    public override string ToString()
    {
        return ToString(false);
    }

    public static bool EqualsXY(BoardPosition a, BoardPosition b)
    {
        return a.X == b.X && a.Y == b.Y;
    }

    public static BoardPosition operator +(BoardPosition a, BoardPosition b)
    {
        return new BoardPosition(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    }

    public static BoardPosition operator -(BoardPosition a, BoardPosition b)
    {
        return new BoardPosition(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    public static bool operator ==(BoardPosition a, BoardPosition b)
    {
        return EqualsXY(a, b) && a.Z == b.Z;
    }

    public static bool operator !=(BoardPosition a, BoardPosition b)
    {
        return !(a == b);
    }

    public override bool Equals(object o)
    {
        return o is BoardPosition && this == (BoardPosition)o;
    }

    // unique for positions on a board of up to 1024 slots a side
    public override int GetHashCode()
    {
        // Each axis gets its own 10-bit field, so (3,2,1) hashes to 3 + 2*1024 + 1*1048576 =
        // 1050627.
        return X + (Y << 10) + (Z << 20);
    }
}
