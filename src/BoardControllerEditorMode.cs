using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board controller of the board editor: an empty board to place shapes of the active layout on (by the slot
/// proxies under the board's floor), the selected shape to move or delete, its shatter combo to show alone, and the
/// camera's board position
/// </summary>
public class BoardControllerEditorMode : BoardControllerBase
{
	public int BoardSizeX = 8;
	public int BoardSizeY = 8;
	public int BoardSizeZ = 8;

	private GameBoard board;
	private BoardLayoutManager MyLayoutManager;
	private GameShapeEditorProxy SelectedShapeProxy;
	private EShapeLayoutType ActiveLayoutType;
	private BoardPosition CameraBoardPos;

	public bool IsShowingOnlySelectedShatterComboShapes { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		MyLayoutManager = GameObjectHelpers.FindOrCreateComponentOnGameObject<BoardLayoutManager>(MyGameObject);
	}

	protected override void Start()
	{
		base.Start();
		GameBoardHelpers.CreateGameBoard(out board, BoardSizeX, BoardSizeY, BoardSizeZ, false, false, false);
		BoardViewer.NotifyBoardCreated(board);
		CameraBoardPos = new BoardPosition(board.BoardXSize / 2, board.BoardYSize / 2, 0);
		BoardViewer.SetCameraPositionForBoardPosition(CameraBoardPos, true);
		MyLayoutManager.NotifyBoardCreated(board, CameraBoardPos);

		//a slot proxy under each slot of the floor, just behind the shapes resting there
		foreach (BoardSlot slot in GameBoardHelpers.GetBoardSlotsForXYPlane(board, board.BoardZSize - 1))
		{
			GameObject slotProxy = new GameObject("Slot" + slot.BoardPos);
			slotProxy.transform.position = MyLayoutManager.GetWorldCenterPositionForBoardPosition(slot.BoardPos) + Vector3.forward;
			slotProxy.AddComponent<BoxCollider>();
			slotProxy.AddComponent<BoardSlotEditorProxy>().BoardPos = slot.BoardPos;
		}
		Debug.Log("Editor board created " + board.BoardXSize + "x" + board.BoardYSize + "x" + board.BoardZSize);
	}

	public bool EditorBoardInitialized()
	{
		return GameBoardHelpers.IsBoardCreatedAndInitialized(board);
	}

	#region Selection

	public void ClearSelectedShapeProxy()
	{
		SelectedShapeProxy = null;
		ShowAllShapes();
	}

	public GameShapeEditorProxy GetSelectedShapeProxy()
	{
		return SelectedShapeProxy;
	}

	public void SetSelectedShapeProxy(GameShapeEditorProxy p)
	{
		SelectedShapeProxy = p;
	}

	//the selected shape's shatter combo: whether it would shatter, as a dropped shape does, and how many shapes it holds
	public void GetShatterInfoForSelectedShape(out bool isBreakableCombo, out int comboTouchCount)
	{
		Dictionary<GameShape, int> combo = GetSelectedShatterCombo();
		comboTouchCount = combo.Count;
		isBreakableCombo = combo.Count > 1 && SelectedShapeProxy.GetPrimaryShape().CanShatterComboAsDirectShape();
	}

	private Dictionary<GameShape, int> GetSelectedShatterCombo()
	{
		return ShatterComboUtilities.DetermineShatterCombo((SelectedShapeProxy != null) ? SelectedShapeProxy.GetPrimaryShape() : null);
	}

	#endregion

	#region Editing

	public void MoveShapeOnBoardWithPlayerGrabByOffset(GameShape s, BoardPosition offset)
	{
		if (board.MoveShapeOnBoardWithPlayerGrabByOffset(s, offset, false))
		{
			NameProxyForShape(s);
		}
		else
		{
			Debug.LogWarning("Cannot move shape at " + s.GetAnchorBoardPosition() + " by " + offset);
		}
	}

	public void RemoveShapeFromBoard(GameShape s)
	{
		board.RemoveShapeFromBoard(s);
	}

	public void SetActiveLayoutType(EShapeLayoutType t)
	{
		ActiveLayoutType = t;
	}

	//a shape of the active layout (a single block is a Breakable one) with its proxy at the place; null where it doesn't fit
	public GameShape TryToAddSelectedShapeAtPlace(BoardPosition p)
	{
		GameShape newShape = ShapeFactory.CreateShape(ActiveLayoutType, (ActiveLayoutType == EShapeLayoutType.ShapeSingleBlock) ? EShapeClassType.Breakable : EShapeClassType.Normal);
		if (newShape == null || !board.AddShapeToBoard(newShape, p))
		{
			return null;
		}
		GameShapeProxyBase proxy = ShapeProxyFactory.CreateProxyForShape(newShape, EShapeProxyType.Editor);
		newShape.LinkupRenderProxy(proxy);
		proxy.ShapeMovedToNewAnchorPosition(newShape.GetAnchorBoardPosition());
		NameProxyForShape(newShape);
		return newShape;
	}

	//the proxy is named by its shape's layout and anchor
	private void NameProxyForShape(GameShape s)
	{
		s.GetRenderProxy().name = s.GetShapeLayoutType().ToString() + s.GetAnchorBoardPosition();
	}

	#endregion

	#region View

	public void ShiftCameraPosByOffsetXY(BoardPosition offset)
	{
		BoardPosition newCameraPos = CameraBoardPos + offset;
		board.CreateSafeBoardPosition(ref newCameraPos);
		if (BoardViewer.TweenCameraPositionToBoardPosition(newCameraPos, true))
		{
			CameraBoardPos = newCameraPos;
		}
	}

	public void ShowAllShapes()
	{
		ShowShapeProxies(null);
	}

	public void ShowOnlySelectedShatterComboShapeProxiesGroup()
	{
		ShowShapeProxies(GetSelectedShatterCombo());
	}

	//hides the proxies of the shapes not in shownShapes (none where it is null)
	private void ShowShapeProxies(Dictionary<GameShape, int> shownShapes)
	{
		foreach (GameShape shape in board.ShapeList)
		{
			shape.GetRenderProxy().HideProxy(shownShapes != null && !shownShapes.ContainsKey(shape));
		}
		IsShowingOnlySelectedShatterComboShapes = (shownShapes != null);
	}

	public void UpdateCameraPositionForShape(GameShapeEditorProxy p)
	{
		CameraBoardPos = p.GetPrimaryShape().GetAnchorBoardPosition();
		BoardViewer.SetCameraPositionForBoardPosition(CameraBoardPos, true);
	}

	#endregion
}
