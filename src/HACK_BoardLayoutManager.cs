using System;
using UnityEngine;

public static class HACK_BoardLayoutManager
{
    public static BoardLayoutManager GetLayoutManager() { throw new NotImplementedException(); }
}
