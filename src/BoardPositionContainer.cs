using System;
using UnityEngine;

[Serializable]
public class BoardPositionContainer
{
    public BoardPositionContainer() { }
    public BoardPositionContainer(int x, int y, int z) { }
    public BoardPositionContainer(BoardPosition p) { }
    public BoardPositionContainer(BoardPositionContainer p) { }
    public BoardPosition ToBoardPosition() { throw new NotImplementedException(); }
}
