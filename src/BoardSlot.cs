using System;
using UnityEngine;

public class BoardSlot
{
    public BoardPosition BoardPos { get; private set; }

    // the shape filling this slot, null when empty
    public GameShape FilledShape;

    public BoardSlot(BoardPosition pos)
    {
        BoardPos = pos;
    }

    public bool HasFilledShape()
    {
        return FilledShape != null;
    }
}
