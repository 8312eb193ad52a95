/*
 * Interpolates a position and a scale between start and end values over a fixed time. SetNewTween
 * arms the tween and resets progress. Each tick adds elapsed time, clamps it at the total and
 * turns progress into a 0-to-1 alpha on a linear or Smerp curve. IsActive clears on the tick that
 * reaches the end.
 */
using UnityEngine;

public class TweenInfo
{
    private Vector3 StartPoint;
    private Vector3 EndPoint;
    private Vector3 StartScale;
    private Vector3 EndScale;
    private float TotalTweenTime;
    private float CurrentTweenProgress;
    private ETweenType TweenType;
    public bool IsActive;

    public bool SetNewTween(float inTotalTweenTime, Vector3 inPosStart, Vector3 inPosEnd, Vector3 inScaleStart, Vector3 inScaleEnd, ETweenType tweenType)
    {
        bool didsetup = false;
        // Zero is rejected because GetTweenAlpha divides progress by the total time; on rejection
        // the previous tween's values and IsActive are left untouched.
        if (inTotalTweenTime != 0)
        {
            StartPoint = inPosStart;
            EndPoint = inPosEnd;
            StartScale = inScaleStart;
            EndScale = inScaleEnd;
            TotalTweenTime = inTotalTweenTime;
            TweenType = tweenType;
            CurrentTweenProgress = 0;
            IsActive = true;
            didsetup = true;
        }
        else
        {
            Debug.LogWarning("Tried to initial tween with total tween time of 0, 0 is a bad value");
        }
        return didsetup;
    }

    public float GetTweenAlpha()
    {
        float alpha;
        if (TweenType == ETweenType.Smerp)
        {
            alpha = InterpHelpers.Smerp(0, 1f, CurrentTweenProgress / TotalTweenTime);
        }
        else
        {
            // Example: 0.2 seconds into a 0.5-second tween gives a linear alpha of 0.4.
            alpha = Mathf.Lerp(0, 1f, CurrentTweenProgress / TotalTweenTime);
        }
        return alpha;
    }

    /// <summary>
    /// Moves position only; while inactive it returns Vector3.zero rather than the end point.
    /// </summary>
    public Vector3 TickTween(float deltaTime)
    {
        Vector3 NewLocation = Vector3.zero;
        if (IsActive)
        {
            CurrentTweenProgress += deltaTime;
            if (CurrentTweenProgress > TotalTweenTime)
            {
                CurrentTweenProgress = TotalTweenTime;
                IsActive = false;

            }

            float currentAlpha = GetTweenAlpha();
            Vector3 TraversalVector = EndPoint - StartPoint;
            NewLocation = StartPoint + TraversalVector * currentAlpha;
        }

        return NewLocation;
    }

    /// <summary>
    /// Example: from (26.5, 17, 5) to (31.5, 5, 5) at alpha 0.4 gives (28.5, 12.2, 5). It returns
    /// true on the completing tick too, so callers still write the exact end values as IsActive
    /// goes false.
    /// </summary>
    public bool TickTweenForScaleAndPosition(float deltaTime, ref Vector3 newScale, ref Vector3 newPos)
    {
        bool didupdate = false;
        if (IsActive)
        {
            CurrentTweenProgress += deltaTime;
            if (CurrentTweenProgress > TotalTweenTime)
            {
                CurrentTweenProgress = TotalTweenTime;
                IsActive = false;
            }

            float currentAlpha = GetTweenAlpha();

            Vector3 ScaleTraversalVector = EndScale - StartScale;
            newScale = StartScale + ScaleTraversalVector * currentAlpha;

            Vector3 PosTraversalVector = EndPoint - StartPoint;
            newPos = StartPoint + PosTraversalVector * currentAlpha;
            didupdate = true;
        }

        return didupdate;
    }
}
