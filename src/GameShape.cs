using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class GameShape
{
    internal readonly ShapeLayoutBase Layout;

    // kept by the board the shape is on
    internal GameBoard OnBoard;
    internal BoardPosition AnchorPosition;
    internal readonly List<BoardSlot> OccupiedSlots = new List<BoardSlot>();

    private bool PendingDestroy;
    private GameShapeProxyBase RenderProxy;

    protected GameShape(EShapeLayoutType layoutType, ShapeLayoutBase layout, EShapeClassType classType)
    {
        ShapeLayoutType = layoutType;
        ShapeClassType = classType;
        Layout = layout;
    }

    public EShapeLayoutType ShapeLayoutType { get; private set; }
    public EShapeClassType ShapeClassType { get; private set; }

    public BoardPosition GetAnchorBoardPosition()
    {
        return AnchorPosition;
    }

    public EShapeClassType GetShapeClassType()
    {
        return ShapeClassType;
    }

    public EShapeLayoutType GetShapeLayoutType()
    {
        return ShapeLayoutType;
    }

    // one point for each slot the shape fills
    public int GetBasePointValue()
    {
        return GetNumSlotsThisShapeCanFill();
    }

    public int GetNumSlotsThisShapeCanFill()
    {
        return Layout.GetSlotOffsets().Length;
    }

    public void GetOccupiedSlotsCopy(List<BoardSlot> slots)
    {
        slots.AddRange(OccupiedSlots);
    }

    // the shapes next to this one, each with the number of slot faces it touches
    public void GetTouchingShapesAndCounts(Dictionary<GameShape, int> d)
    {
        if (IsOnGameBoard())
        {
            OnBoard.GetTouchingShapesForSlots(OccupiedSlots, this, GameBoard.TouchDirections, d);
        }
    }

    // adds the shapes next to this one in the direction that the list doesn't hold yet
    public void GetTouchingShapesInDirection(BoardPosition dir, List<GameShape> outList)
    {
        Dictionary<GameShape, int> touchers = new Dictionary<GameShape, int>();
        if (IsOnGameBoard())
        {
            OnBoard.GetTouchingShapesForSlots(OccupiedSlots, this, new BoardPosition[] { dir }, touchers);
        }
        foreach (GameShape toucher in touchers.Keys)
        {
            if (!outList.Contains(toucher))
            {
                outList.Add(toucher);
            }
        }
    }

    public bool CanJoinShatterCombo()
    {
        return IsOnGameBoard() && CanShatterComboAsDirectShape();
    }

    public virtual bool CanMoveByPlayerGrab()
    {
        return true;
    }

    // which classes and layouts shatter is ShatterComboUtilities' table
    public bool CanShatterComboAsDirectShape()
    {
        bool canShatter;
        ShatterComboUtilities.ShapeClassAndLayoutValidShatterComboDirectShape(ShapeClassType, ShapeLayoutType, out canShatter);
        return canShatter;
    }

    public bool IsOnGameBoard()
    {
        return OnBoard != null;
    }

    public bool IsPendingDestroy()
    {
        return PendingDestroy;
    }

    public void TEMP_MarkForDestroy()
    {
        PendingDestroy = true;
    }

    // the shape is gone from the board for good, and its proxy with it
    public void NotifyRemovedFromBoard()
    {
        OnBoard = null;
        if (HasRenderProxy())
        {
            UnityEngine.Object.Destroy(RenderProxy.gameObject);
            RenderProxy = null;
        }
    }

    public bool HasRenderProxy()
    {
        return RenderProxy != null;
    }

    public GameShapeProxyBase GetRenderProxy()
    {
        return RenderProxy;
    }

    public void LinkupRenderProxy(GameShapeProxyBase p)
    {
        RenderProxy = p;
        p.LinkedShape = this;
    }
}
