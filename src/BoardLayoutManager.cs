using UnityEngine;

/// <summary>
/// Maps board positions to world positions and back, one world unit per slot, board Z going away from the camera.
/// The board wraps in X and Y, so the camera roams over endless copies of it: the "weird" positions are those of the
/// copy nearest the camera, and the shape proxies are fixed up to them whenever the camera moves.
/// </summary>
public class BoardLayoutManager : CoreMonoBehaviour
{
	protected float SlotWorldSize = 1f;

	private GameBoard LayoutBoard;
	private BoardPosition CameraFixupPos;

	public void NotifyBoardCreated(GameBoard b, BoardPosition p)
	{
		LayoutBoard = b;
		NotifyCameraMovedToFixupLocation(p, MyTransform.position);
	}

	/// <summary>
	/// The camera moved to board position p (of the board copy nearest its world position v): the shapes come along
	/// </summary>
	public void NotifyCameraMovedToFixupLocation(BoardPosition p, Vector3 v)
	{
		BoardPosition cameraPos;
		if (GetBoardPositionForWorldPositionXYWithWeird(v, out cameraPos))
		{
			// p is the camera's slot, v says over which copy of the board the camera is
			CameraFixupPos = cameraPos;
			CameraFixupPos = GetNearestCopyOfBoardPosition(p);
			foreach (GameShape shape in LayoutBoard.ShapeList)
			{
				if (shape.HasRenderProxy())
				{
					shape.GetRenderProxy().ShapeMovedToNewAnchorPosition(shape.GetAnchorBoardPosition());
				}
			}
		}
	}

	public void DoStuffForCameraMoveBigRandomOffsetXY(BoardPosition p)
	{
		Debug.Log("Layout fixup for big camera move to " + p);
		NotifyCameraMovedToFixupLocation(p, MyTransform.position);
	}

	/// <summary>
	/// The unwrapped board position under the world position (Z 0); false off a board axis that doesn't wrap
	/// </summary>
	public bool GetBoardPositionForWorldPositionXYWithWeird(Vector3 w, out BoardPosition p)
	{
		p = new BoardPosition(Mathf.RoundToInt(w.x / SlotWorldSize), Mathf.RoundToInt(w.y / SlotWorldSize), 0);
		return LayoutBoard != null
			&& (LayoutBoard.WrapXAxis || (p.X >= 0 && p.X < LayoutBoard.BoardXSize))
			&& (LayoutBoard.WrapYAxis || (p.Y >= 0 && p.Y < LayoutBoard.BoardYSize));
	}

	public Vector3 GetWorldCenterPositionForBoardPosition(BoardPosition p)
	{
		return new Vector3(p.X * SlotWorldSize, p.Y * SlotWorldSize, p.Z * SlotWorldSize);
	}

	public Vector3 GetWorldCenterPositionForBoardPositionWithWeird(BoardPosition p)
	{
		return GetWorldCenterPositionForBoardPosition(GetNearestCopyOfBoardPosition(p));
	}

	// the copy of p (over the wrapping axes) nearest the camera
	private BoardPosition GetNearestCopyOfBoardPosition(BoardPosition p)
	{
		if (LayoutBoard != null && LayoutBoard.WrapXAxis)
		{
			p.X += LayoutBoard.BoardXSize * Mathf.RoundToInt((CameraFixupPos.X - p.X) / (float)LayoutBoard.BoardXSize);
		}
		if (LayoutBoard != null && LayoutBoard.WrapYAxis)
		{
			p.Y += LayoutBoard.BoardYSize * Mathf.RoundToInt((CameraFixupPos.Y - p.Y) / (float)LayoutBoard.BoardYSize);
		}
		return p;
	}
}
