// Stand-in for NGUI 3 (Tasharen): UICenterOnChild, written for this project.
using UnityEngine;

// Scrolls the scroll view above it so that a child comes to the middle of the visible region, springing there
// over a moment (unscaled time); onFinished runs when it arrives.
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>
    /// Fixed at 8 in this stub; NGUI's UICenterOnChild has springStrength as a public field with
    /// the same default, so it can be changed there.
    /// </summary>
    private const float springStrength = 8f;
    public OnFinished onFinished;

    private UIScrollView mScrollView;
    private bool mSpringing;
    private Vector3 mSpringTarget;
    private float mThreshold;

    public void CenterOn(Transform target)
    {
        mScrollView = FindScrollView();
        if (mScrollView == null || target == null)
        {
            Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object and a target to center on");
            return;
        }
        UIPanel panel = mScrollView.panel;
        Transform panelTrans = mScrollView.transform;
        Vector4 clip = panel != null ? panel.finalClipRegion : Vector4.zero;
        Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
        if (!mScrollView.canMoveHorizontally)
        {
            localOffset.x = 0f;
        }
        if (!mScrollView.canMoveVertically)
        {
            localOffset.y = 0f;
        }
        localOffset.z = 0f;
        mSpringTarget = panelTrans.localPosition - localOffset;
        mThreshold = 0f;
        mSpringing = true;
    }

    private void Update()
    {
        if (!mSpringing)
        {
            return;
        }
        if (mScrollView == null)
        {
            mSpringing = false;
            return;
        }
        Transform panelTrans = mScrollView.transform;
        Vector3 before = panelTrans.localPosition;
        if (mThreshold == 0f)
        {
            mThreshold = (mSpringTarget - before).sqrMagnitude * 0.00001f;
        }
        Vector3 after = SpringLerp(before, mSpringTarget, springStrength, Time.unscaledDeltaTime);
        bool arrived = (mSpringTarget - after).sqrMagnitude <= mThreshold;
        if (arrived)
        {
            after = mSpringTarget;
        }
        mScrollView.MoveRelative(after - before);
        if (arrived)
        {
            mSpringing = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }

    private UIScrollView FindScrollView()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView sv = t.GetComponent<UIScrollView>();
            if (sv != null)
            {
                return sv;
            }
        }
        return null;
    }

    // NGUI's frame-rate independent spring: a 1 ms lerp step repeated.
    private static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        if (deltaTime > 1f)
        {
            deltaTime = 1f;
        }
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = 0.001f * strength;
        for (int i = 0; i < ms; ++i)
        {
            from = Vector3.Lerp(from, to, step);
        }
        return from;
    }
}
