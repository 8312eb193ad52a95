// Stand-in for NGUI 3 (Tasharen): UIScrollView, written for this project.
using UnityEngine;

// Scrolls the content of the panel on its GameObject by moving the panel's transform (and its clip offset the
// other way, so that the visible region stays put). The content is the widgets under it.
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical
    }

    public Movement movement = Movement.Horizontal;

    private UIPanel mPanel;

    internal UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    internal bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal; }
    }

    internal bool canMoveVertically
    {
        get { return movement == Movement.Vertical; }
    }

    // Scrolls back to the start: the content's top left at the visible region's top left.
    public void ResetPosition()
    {
        UIPanel p = panel;
        Vector2 min;
        Vector2 max;
        if (p == null || !UIWidget.CalculateRelativeBounds(transform, transform, false, out min, out max))
        {
            return;
        }
        if (min.x == max.x || min.y == max.y)
        {
            return;
        }
        Vector4 clip = p.finalClipRegion;
        float hx = clip.z * 0.5f;
        float hy = clip.w * 0.5f;
        float ox = min.x + hx;
        float oy = max.y - hy;
        Vector3 pos = transform.localPosition;
        if (canMoveHorizontally)
        {
            pos.x += clip.x - ox;
            clip.x = ox;
        }
        if (canMoveVertically)
        {
            pos.y += clip.y - oy;
            clip.y = oy;
        }
        transform.localPosition = pos;
        Vector4 cr = p.baseClipRegion;
        p.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
    }

    // Moves the content back inside the visible region if it has been scrolled out of it (at once, also when
    // instant is false). True when it moved.
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        Vector2 min;
        Vector2 max;
        if (p == null || !UIWidget.CalculateRelativeBounds(transform, transform, false, out min, out max))
        {
            return false;
        }
        Vector4 clip = p.finalClipRegion;
        Vector2 minArea = new Vector2(clip.x - clip.z * 0.5f, clip.y - clip.w * 0.5f);
        Vector2 maxArea = new Vector2(clip.x + clip.z * 0.5f, clip.y + clip.w * 0.5f);
        Vector3 constraint = ConstrainRect(min, max, minArea, maxArea);
        if (!canMoveHorizontally)
        {
            constraint.x = 0f;
        }
        if (!canMoveVertically)
        {
            constraint.y = 0f;
        }
        if (constraint.sqrMagnitude > 0.1f)
        {
            MoveRelative(constraint);
            return true;
        }
        return false;
    }

    // Moves the content by a local offset, keeping the visible region where it is.
    internal void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            p.clipOffset = co;
        }
    }

    // The offset that brings the content rectangle inside the area (content larger than the area may slide
    // until its edge meets the area's edge).
    private static Vector3 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector3 offset = Vector3.zero;
        float contentX = maxRect.x - minRect.x;
        float contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x;
        float areaY = maxArea.y - minArea.y;
        if (contentX > areaX)
        {
            float diff = contentX - areaX;
            minArea.x -= diff;
            maxArea.x += diff;
        }
        if (contentY > areaY)
        {
            float diff = contentY - areaY;
            minArea.y -= diff;
            maxArea.y += diff;
        }
        if (minRect.x < minArea.x)
        {
            offset.x += minArea.x - minRect.x;
        }
        if (maxRect.x > maxArea.x)
        {
            offset.x -= maxRect.x - maxArea.x;
        }
        if (minRect.y < minArea.y)
        {
            offset.y += minArea.y - minRect.y;
        }
        if (maxRect.y > maxArea.y)
        {
            offset.y -= maxRect.y - maxArea.y;
        }
        return offset;
    }
}
