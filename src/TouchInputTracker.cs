/*
 * Nothing in the class calls UpdateTouchDataForFrame, so its owner must call it once per frame. It
 * first cancels active entries whose finger is gone from Input, then starts or updates an entry
 * per current touch, matched by finger ID, with at most five fingers tracked at once.
 */
using UnityEngine;

/// <summary>
/// Tracks each finger on the screen from UnityEngine.Input's touches, frame by frame. A finger stays in TouchData
/// (inactive) after it lifts, until its entry is taken by a new finger.
/// </summary>
public class TouchInputTracker : CoreMonoBehaviour
{
	private const int MaxTrackedTouches = 5;

	public MyTouchInfo[] TouchData { get; private set; }
	/// <summary>
	/// Copied into an entry when tracking starts, so a change affects only fingers that go down
	/// afterwards.
	/// </summary>
	public float TrackedTapDragThreshold { get; set; }

	protected override void Awake()
	{
		base.Awake();
		TouchData = new MyTouchInfo[MaxTrackedTouches];
		for (int i = 0; i < TouchData.Length; i++)
		{
			TouchData[i] = new MyTouchInfo();
		}
	}

	public bool GetTouchDataForFingerID(int id, out MyTouchInfo info)
	{
		// Returns the first entry with the ID, active or lifted.
		info = System.Array.Find(TouchData, touchInfo => touchInfo.ID == id);
		return info != null;
	}

	public void UpdateTouchDataForFrame()
	{
		foreach (MyTouchInfo touchInfo in TouchData)
		{
			// A finger gone from Input without an Ended phase is closed with a copy of its last
			// touch marked Canceled, so its entry turns inactive.
			if (touchInfo.IsActive && !HasTouchForFinger(touchInfo.ID))
			{
				Touch lost = touchInfo.CurrentFrameTouch;
				lost.phase = TouchPhase.Canceled;
				touchInfo.TrackFrame(lost);
			}
		}
		for (int touchiter = 0; touchiter < Input.touchCount; touchiter++)
		{
			Touch touch = Input.GetTouch(touchiter);
			MyTouchInfo touchInfo;
			if (touch.phase == TouchPhase.Began)
			{
				// A finger ID seen before reuses its entry; otherwise the first inactive entry is
				// taken, and with all five active the touch goes untracked.
				if (!GetTouchDataForFingerID(touch.fingerId, out touchInfo))
				{
					touchInfo = System.Array.Find(TouchData, free => !free.IsActive);
				}
				if (touchInfo != null)
				{
					touchInfo.StartTracking(touch, TrackedTapDragThreshold);
				}
			}
			else if (GetTouchDataForFingerID(touch.fingerId, out touchInfo) && touchInfo.IsActive)
			{
				touchInfo.TrackFrame(touch);
			}
		}
	}

	private static bool HasTouchForFinger(int id)
	{
		for (int touchiter = 0; touchiter < Input.touchCount; touchiter++)
		{
			if (Input.GetTouch(touchiter).fingerId == id)
			{
				return true;
			}
		}
		return false;
	}
}
