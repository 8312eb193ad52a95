/*
 * Makes an orthographic camera breathe by easing its orthographicSize back and forth between
 * OrthoSizeMax and OrthoSizeMin. Awake fills unset values with defaults and snaps the camera to
 * the maximum. Once StartPause seconds of game time have passed, Update runs one smoothed sweep
 * every MinToMaxTime seconds and reverses direction at each end.
 */
using UnityEngine;

public class CameraOrthoSizeBounce : CoreMonoBehaviour
{
    #region Unity exposed properties
    /// <summary>
    /// A value of zero or below means unset; Awake replaces these with 14.75, 8 and 15 seconds.
    /// </summary>
    public float OrthoSizeMax = -1;
    public float OrthoSizeMin = -1;
    public float MinToMaxTime = -1;
    public Camera MyCamera;
    #endregion

    protected float CurrentInterpTime;
    /// <summary>
    /// Compared against Time.time, so it counts seconds since the game started, not since this
    /// component woke.
    /// </summary>
    protected float StartPause = -1;
    protected bool InterpToMin = true;

	protected override void Awake () 
    {
        base.Awake();
        if (OrthoSizeMax <= 0f)
        {
            OrthoSizeMax = 14.75f;
        }
        if (OrthoSizeMin <= 0f)
        {
            OrthoSizeMin = 8.0f;
        }
        if (MinToMaxTime <= 0f)
        {
            MinToMaxTime = 15;
        }
        if (StartPause < 0)
        {
            StartPause = 3.0f;
        }
        CacheMyCamera();
        if (MyCamera != null && MyCamera.isOrthoGraphic)
        {
            InterpToMin = true;
            CurrentInterpTime = 0;
            MyCamera.orthographicSize = OrthoSizeMax;
        }
	}

    private void CacheMyCamera()
    {
        if (MyCamera == null)
        {
            // Falls back to the Camera on this same GameObject.
            MyCamera = camera;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        float dtime = Time.deltaTime;
        if (Time.time > StartPause && MyCamera != null && MyCamera.isOrthoGraphic)
        {
            CurrentInterpTime += dtime;
            // Read before the flip below, so the frame that reaches 1 still finishes the current
            // sweep at its end value.
            bool interpToMinimum = InterpToMin;
            // With the 15-second default, 7.5 s into a sweep gives 0.5; the value is clamped to 1
            // at the end of a sweep.
            float interpPct = CurrentInterpTime / MinToMaxTime;
            if (interpPct >= 1.0f)
            {
                interpPct = 1.0f;
                InterpToMin = !InterpToMin;
                CurrentInterpTime = 0;
            }

            float appliedOrtho = OrthoSizeMax;
            if (interpToMinimum)
            {
                appliedOrtho = InterpHelpers.Smerp(OrthoSizeMax, OrthoSizeMin, interpPct);
            }
            else
            {
                appliedOrtho = InterpHelpers.Smerp(OrthoSizeMin, OrthoSizeMax, interpPct);
            }
            MyCamera.orthographicSize = appliedOrtho;
        }
	}
}
