using System;
using UnityEngine;

public class UIHelpers
{
    public static Rect RectByScreenPct(float x, float y, float w, float h) { throw new NotImplementedException(); }
    public static Rect RectByRectPct(float x, float y, float w, float h, Rect r) { throw new NotImplementedException(); }
    public static UIRoot GetFirstUIRoot() { throw new NotImplementedException(); }
    public static UICamera GetFirstUICamera() { throw new NotImplementedException(); }
    public static void MovePanelHierarchyToFront(GameObject go, int depth) { throw new NotImplementedException(); }
    public static void DestroyAllChildren(GameObject go, bool a1) { throw new NotImplementedException(); }
}
