// Stand-in for NGUI 3 (Tasharen): UITweener, written for this project.
using UnityEngine;

// The base of NGUI's tweens: while enabled, after delay seconds, it moves a factor from 0 to 1 over duration
// seconds of real time (as NGUI does by default, so a paused game does not stop it), eased by method, and hands
// the eased factor to OnUpdate; at the end it disables itself.
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseInOut
    }

    public Method method = Method.Linear;
    public float delay = 0f;
    public float duration = 1f;

    private bool mStarted = false;
    private float mStartTime = 0f;
    private float mFactor = 0f;

    private void Start()
    {
        Update();
    }

    private void Update()
    {
        float time = Time.realtimeSinceStartup;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
        {
            return;
        }
        mFactor += duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        if (mFactor >= 1f)
        {
            mFactor = 1f;
            Sample(mFactor, true);
            enabled = false;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void PlayForward()
    {
        enabled = true;
        Update();
    }

    // Back to the start (the delay counts again from the next update), with the start value applied.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = 0f;
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
        }
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // The tween of type T on go (added if there is none), set up to play over duration from its start.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }
}
