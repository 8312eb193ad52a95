// Stand-in for NGUI 3 (Tasharen): TweenAlpha, written for this project.
using UnityEngine;

// Tweens the alpha of the widget or panel on its GameObject (or the first one under it) from from to to.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect mRect;

    private float CurrentValue
    {
        get
        {
            UIRect rect = CachedRect();
            return rect != null ? rect.alpha : 1f;
        }
        set
        {
            UIRect rect = CachedRect();
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        CurrentValue = Mathf.Lerp(from, to, factor);
    }

    // Tweens the alpha of go from its current value to alpha over duration seconds.
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.CurrentValue;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    private UIRect CachedRect()
    {
        if (mRect == null)
        {
            mRect = GetComponent<UIRect>();
            if (mRect == null)
            {
                mRect = GetComponentInChildren<UIRect>();
            }
        }
        return mRect;
    }
}
