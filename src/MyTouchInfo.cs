using UnityEngine;

/// <summary>
/// One tracked finger: its touch this frame, last frame and when it went down, and whether it is still a tap
/// (it never went further than the tap/drag threshold from where it went down)
/// </summary>
public class MyTouchInfo
{
	public int ID { get; private set; }
	public bool IsActive { get; private set; }
	public Touch CurrentFrameTouch { get; private set; }
	public Touch LastFrameTouch { get; private set; }
	public Touch InitialTouch { get; private set; }

	private float TapDragThreshold;
	private float FarthestDistanceFromInitial;
	private float TouchStartTime;

	public MyTouchInfo()
	{
		ID = -1;
	}

	public bool IsTap
	{
		get { return IsTapWithCustomThreshold(TapDragThreshold); }
	}

	public float GetTouchTimeElapsedSeconds()
	{
		return Time.time - TouchStartTime;
	}

	public bool IsTapWithCustomThreshold(float f)
	{
		return FarthestDistanceFromInitial <= f;
	}

	internal void StartTracking(Touch touch, float tapDragThreshold)
	{
		ID = touch.fingerId;
		IsActive = true;
		InitialTouch = touch;
		LastFrameTouch = touch;
		CurrentFrameTouch = touch;
		TapDragThreshold = tapDragThreshold;
		FarthestDistanceFromInitial = 0f;
		TouchStartTime = Time.time;
	}

	internal void TrackFrame(Touch touch)
	{
		LastFrameTouch = CurrentFrameTouch;
		CurrentFrameTouch = touch;
		FarthestDistanceFromInitial = Mathf.Max(FarthestDistanceFromInitial, (touch.position - InitialTouch.position).magnitude);
		IsActive = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
	}
}
