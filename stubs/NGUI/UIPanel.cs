// Stand-in for NGUI 3 (Tasharen): UIPanel, written for this project.
using System.Collections.Generic;
using UnityEngine;

// A panel draws the widgets under it; panels of higher depth are drawn on top. A panel may clip its content
// to baseClipRegion (center x, y and size z, w in its local space), moved by clipOffset as its scroll view scrolls.
public class UIPanel : UIRect
{
    private static readonly List<UIPanel> list = new List<UIPanel>();

    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected float mAlpha = 1f;
    [SerializeField] protected Vector4 mClipRange = Vector4.zero;
    [SerializeField] protected Vector2 mClipOffset = Vector2.zero;

    // One more than the highest depth of the live (enabled) panels; 0 when there is none.
    public static int nextUnusedDepth
    {
        get
        {
            list.RemoveAll(p => p == null);
            int highest = int.MinValue;
            foreach (UIPanel p in list)
            {
                highest = Mathf.Max(highest, p.depth);
            }
            return highest == int.MinValue ? 0 : highest + 1;
        }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    // The visible region in local space: the clip region when the panel clips, else the screen.
    internal Vector4 finalClipRegion
    {
        get
        {
            if (mClipRange.z > 0f && mClipRange.w > 0f)
            {
                return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
            }
            return new Vector4(0f, 0f, Screen.width, Screen.height);
        }
    }

    private void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    private void OnDestroy()
    {
        list.Remove(this);
    }
}
