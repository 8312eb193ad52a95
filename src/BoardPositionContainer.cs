/*
 * Converts to and from BoardPosition field for field. Because this is a class, plain assignment
 * would share one instance, so the copy constructor is the way to get a separate one.
 */
using System;
using UnityEngine;

// serializable copy of a BoardPosition, for saved data and inspector lists
[Serializable]
public class BoardPositionContainer
{
    public int X;
    public int Y;
    public int Z;

    public BoardPositionContainer() { }

    public BoardPositionContainer(int x, int y, int z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public BoardPositionContainer(BoardPosition p) : this(p.X, p.Y, p.Z) { }

    public BoardPositionContainer(BoardPositionContainer p) : this(p.X, p.Y, p.Z) { }

    public BoardPosition ToBoardPosition()
    {
        return new BoardPosition(X, Y, Z);
    }
}
