using System.Linq;
using UnityEngine;

public class UIHelpers
{
    //x, y, width and height as fractions of the screen
    public static Rect RectByScreenPct(float x, float y, float w, float h)
    {
        return new Rect(Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h);
    }

    //x, y, width and height as fractions of the given rect
    public static Rect RectByRectPct(float x, float y, float w, float h, Rect r)
    {
        return new Rect(r.x + r.width * x, r.y + r.height * y, r.width * w, r.height * h);
    }

    public static UIRoot GetFirstUIRoot()
    {
        return Object.FindObjectOfType<UIRoot>();
    }

    public static UICamera GetFirstUICamera()
    {
        return Object.FindObjectOfType<UICamera>();
    }

    //shifts the depths of the panels in the hierarchy so that the lowest one gets the given depth, keeping their order
    public static void MovePanelHierarchyToFront(GameObject go, int depth)
    {
        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true).OrderBy(panel => panel.depth).ToArray();
        int shift = panels.Length > 0 ? depth - panels[0].depth : 0;
        foreach (UIPanel panel in panels)
            panel.depth += shift;
    }

    //immediate: gone at once, so that a grid repopulated in the same frame only holds the new children
    public static void DestroyAllChildren(GameObject go, bool immediate)
    {
        foreach (Transform child in go.transform.Cast<Transform>().ToArray())
        {
            if (immediate)
                Object.DestroyImmediate(child.gameObject);
            else
                Object.Destroy(child.gameObject);
        }
    }
}
