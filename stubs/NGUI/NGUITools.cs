// Stand-in for NGUI 3 (Tasharen): NGUITools, written for this project.
using UnityEngine;

// NGUI's helpers for building and showing UI objects.
public static class NGUITools
{
    // Instantiates the prefab as a child of parent, at the parent's origin (local position zero, rotation
    // identity, scale one), on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // Activates or deactivates the object. When activating, if none of its children is active, they are
    // activated too (recursively, by the same rule), as NGUI does for Unity 3.5-style hierarchies.
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null)
        {
            return;
        }
        if (state)
        {
            Activate(go.transform);
        }
        else
        {
            SetActiveSelf(go, false);
        }
    }

    public static void SetActiveSelf(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    // Gives the object a BoxCollider that covers its widget (or the widgets under it), and returns it.
    public static BoxCollider AddWidgetCollider(GameObject go, bool considerInactive)
    {
        if (go == null)
        {
            return null;
        }
        Collider col = go.GetComponent<Collider>();
        BoxCollider box = col as BoxCollider;
        if (box == null)
        {
            if (col != null)
            {
                Object.Destroy(col);
            }
            box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
        }
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            // The box is centred on the origin whatever the pivot; NGUI centres it on the widget's
            // drawing dimensions, which follow the pivot.
            box.center = Vector3.zero;
            box.size = new Vector3(widget.width, widget.height, 0f);
        }
        else
        {
            Vector2 min;
            Vector2 max;
            if (UIWidget.CalculateRelativeBounds(go.transform, go.transform, considerInactive, out min, out max))
            {
                box.center = new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, 0f);
                box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
            }
        }
        return box;
    }

    private static void Activate(Transform t)
    {
        SetActiveSelf(t.gameObject, true);
        for (int i = 0; i < t.childCount; ++i)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        for (int i = 0; i < t.childCount; ++i)
        {
            Activate(t.GetChild(i));
        }
    }
}
