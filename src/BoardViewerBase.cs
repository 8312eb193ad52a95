/*
 * Moves the camera either at once (SetCameraPositionForBoardPosition,
 * UpdateCameraPositionForShape) or by a tween that Update advances each frame with a smoothed
 * interpolation. Both paths turn a board position into world X and Y through the scene's layout
 * manager, and every path keeps the transform's current Z. An instant move cancels any running
 * tween, so Update stops pulling the camera toward the old target.
 */
using UnityEngine;

/// <summary>
/// The view over the board: its transform carries the camera, which follows the board cursor in X and Y
/// (Z, the camera's distance, is the board controller's)
/// </summary>
public class BoardViewerBase : CoreMonoBehaviour
{
	/// <summary>
	/// Seconds, counted in Time.deltaTime units, used by the tween overload that takes no duration.
	/// </summary>
	protected float CameraTweenTime = 0.15f;

	protected BoardControllerBase ViewedBoardController;
	protected GameBoard ViewedBoard;

	private bool CameraTweenActive;
	private float CameraTweenElapsed;
	private float CameraTweenDuration;
	private Vector3 CameraTweenStart;
	private Vector3 CameraTweenEnd;

	public Transform MyTransformProp
	{
		get { return MyTransform; }
	}

	public void RegisterBoardController(BoardControllerBase c)
	{
		ViewedBoardController = c;
	}

	public void NotifyBoardCreated(GameBoard b)
	{
		ViewedBoard = b;
	}

	public bool SetCameraPositionForBoardPosition(BoardPosition p, bool unclamped)
	{
		Vector3 worldPos;
		bool canMove = GetCameraWorldPositionForBoardPosition(p, unclamped, out worldPos);
		if (canMove)
		{
			CameraTweenActive = false;
			MyTransform.position = worldPos;
		}
		return canMove;
	}

	public bool TweenCameraPositionToBoardPosition(BoardPosition p, bool unclamped)
	{
		return TweenCameraPositionToBoardPosition(p, unclamped, CameraTweenTime);
	}

	public bool TweenCameraPositionToBoardPosition(BoardPosition p, bool unclamped, float t)
	{
		// The out argument writes straight into CameraTweenEnd, and the tween starts from wherever
		// the camera is at the time of the call.
		bool canMove = GetCameraWorldPositionForBoardPosition(p, unclamped, out CameraTweenEnd);
		if (canMove)
		{
			CameraTweenStart = MyTransform.position;
			CameraTweenElapsed = 0f;
			CameraTweenDuration = t;
			CameraTweenActive = true;
		}
		return canMove;
	}

	public void UpdateCameraPositionForShape(GameShapeProxy p)
	{
		CameraTweenActive = false;
		MyTransform.position = new Vector3(p.MyTransform.position.x, p.MyTransform.position.y, MyTransform.position.z);
	}

	// the camera over the board position (on the board itself unless unclamped), at its current distance
	private bool GetCameraWorldPositionForBoardPosition(BoardPosition p, bool unclamped, out Vector3 worldPos)
	{
		worldPos = MyTransform.position;
		if (ViewedBoard == null)
		{
			Debug.LogWarning("Camera move requested before the board was created");
			return false;
		}
		if (!unclamped)
		{
			ViewedBoard.CreateSafeBoardPosition(ref p);
		}
		// There is no nearest-copy adjustment here, only p times SlotWorldSize, so with size 1 a p
		// of (3,4) puts the camera at X 3, Y 4.
		Vector3 boardWorldPos = HACK_BoardLayoutManager.GetLayoutManager().GetWorldCenterPositionForBoardPosition(p);
		worldPos = new Vector3(boardWorldPos.x, boardWorldPos.y, worldPos.z);
		return true;
	}

	private void Update()
	{
		if (CameraTweenActive)
		{
			CameraTweenElapsed += Time.deltaTime;
			// A zero duration gives alpha 1 and a jump to the end. With 0.15 s and 0.075 s
			// elapsed, alpha is 0.5 and the smoothstep gives the midpoint.
			float alpha = (CameraTweenDuration > 0f) ? CameraTweenElapsed / CameraTweenDuration : 1f;
			Vector3 tweenPos = InterpHelpers.Smerp(CameraTweenStart, CameraTweenEnd, alpha);
			MyTransform.position = new Vector3(tweenPos.x, tweenPos.y, MyTransform.position.z);
			CameraTweenActive = alpha < 1f;
		}
	}
}
