// Stand-in for NGUI 3 (Tasharen): UIWidget, written for this project.
using UnityEngine;

// Something drawn by the UI: a color, a texture and a size (width x height around its position).
public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Texture mTexture;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public virtual Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }

    // The corners of the widget in world space (bottom-left, top-left, top-right, bottom-right).
    internal Vector3[] WorldCorners()
    {
        float hw = mWidth * 0.5f;
        float hh = mHeight * 0.5f;
        Transform t = cachedTransform;
        return new Vector3[]
        {
            t.TransformPoint(new Vector3(-hw, -hh, 0f)),
            t.TransformPoint(new Vector3(-hw, hh, 0f)),
            t.TransformPoint(new Vector3(hw, hh, 0f)),
            t.TransformPoint(new Vector3(hw, -hh, 0f))
        };
    }

    // The 2D bounds, in relativeTo's local space, of the enabled widgets at and under content (active ones only
    // unless considerInactive); false when there is none.
    internal static bool CalculateRelativeBounds(Transform relativeTo, Transform content, bool considerInactive, out Vector2 min, out Vector2 max)
    {
        min = new Vector2(float.MaxValue, float.MaxValue);
        max = new Vector2(float.MinValue, float.MinValue);
        bool any = false;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!w.enabled || (!considerInactive && !w.gameObject.activeInHierarchy))
            {
                continue;
            }
            foreach (Vector3 corner in w.WorldCorners())
            {
                Vector3 p = relativeTo.InverseTransformPoint(corner);
                min.x = Mathf.Min(min.x, p.x);
                min.y = Mathf.Min(min.y, p.y);
                max.x = Mathf.Max(max.x, p.x);
                max.y = Mathf.Max(max.y, p.y);
            }
            any = true;
        }
        if (!any)
        {
            min = Vector2.zero;
            max = Vector2.zero;
        }
        return any;
    }
}
