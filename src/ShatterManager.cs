/*
 * StartShatterComboFromShape marks the combo's shapes and queues them; Update then breaks one
 * queued shape per delay interval, and once the queue empties, CompleteShatterCombo sends the
 * totals and resets the counters. The non-empty queue is the combo-active flag, so a trigger while
 * shapes are still queued extends the running combo instead of starting a new one.
 * NotifyBoardCreated must run before any break, since breaking and gravity go through ActiveBoard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Runs the shatter combos on the board: the direct shapes of a combo break one after another, each taking the
// Breakable shapes next to it (proximity shapes) with it; a drop during a combo adds its shapes to it.
public class ShatterManager : CoreMonoBehaviour
{
    /// <summary>
    /// Public, so it can be set in the inspector; the modifier divides it before use.
    /// </summary>
    public float DelayBetweenShapeDestruction = 0.2f;

    /// <summary>
    /// Starts at 1, so the delay is used unchanged until a modifier is set.
    /// </summary>
    private float DelayBetweenShapeDestructionGlobalModifier = 1f;
    private GameBoard ActiveBoard;
    /// <summary>
    /// Shapes in the order they will break.
    /// </summary>
    private Queue<GameShape> DirectShapesToBreak = new Queue<GameShape>();
    /// <summary>
    /// Time.time at or after which Update breaks the next queued shape.
    /// </summary>
    private float NextShapeBreakTime;

    /// <summary>
    /// Position of the current direct break within the combo, reported with each break
    /// notification.
    /// </summary>
    private int DirectShapesBrokenSoFar;
    private int TotalProximityShapesBrokenInCombo;
    private int TotalProximityShapesPointValueForCombo;
    /// <summary>
    /// One per triggering call that fed this combo, however many shapes it added.
    /// </summary>
    private int TotalShatterBreakChainsInCombo;

    public int TotalDirectShapesBrokenInCombo { get; private set; }
    public int TotalDirectShapesPointValueForCombo { get; private set; }

    // whether a shape of the layout dropped at the cursor would come to rest touching a shape it shatters with
    public bool CanShatterComboFromCursorPositionWithLayoutType(BoardPosition p, EShapeLayoutType l, GameBoard b)
    {
        // A Normal shape of the layout is built only to test where it would land; it is not placed
        // on the board here.
        GameShape dropShape = ShapeFactory.CreateShape(l, EShapeClassType.Normal);
        BoardPosition restPos = new BoardPosition();
        List<BoardSlot> restSlots = new List<BoardSlot>();
        Dictionary<GameShape, int> touchers = new Dictionary<GameShape, int>();
        // The touch search runs only if the shape can lead a combo, a resting spot exists below
        // the cursor and its layer is not reserved; otherwise touchers stays empty and the result
        // is false.
        if (dropShape != null && dropShape.CanShatterComboAsDirectShape()
            && b.GetLowestUniformEmptyBoardSlotsForLayout(p, dropShape, ref restPos, restSlots) && !b.IsReservedLayerZ(restPos.Z))
        {
            b.GetTouchingShapesForSlots(restSlots, null, GameBoard.TouchDirections, touchers);
        }
        foreach (GameShape toucher in touchers.Keys)
        {
            // The first toucher that can join and passes the layout and position check gives true.
            if (toucher.CanJoinShatterCombo() && ShatterComboUtilities.ShapeLayoutAndPositionValidForShatter(restPos, l, toucher))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True from the first trigger until the last queued shape is dequeued.
    /// </summary>
    public bool IsShatterComboActive()
    {
        return DirectShapesToBreak.Count > 0;
    }

    public void NotifyBoardCreated(GameBoard b)
    {
        ActiveBoard = b;
    }

    // the suit's modifier: above 1 the shapes break faster
    public void SetDelayBetweenShapeDestructionGlobalModifier(float f)
    {
        DelayBetweenShapeDestructionGlobalModifier = f;
    }

    // a shape alone is no combo: that sends PlayerShapeDropNoCombo
    public bool StartShatterComboFromShape(GameShape s)
    {
        Dictionary<GameShape, int> combo = ShatterComboUtilities.DetermineShatterCombo(s);
        // Needs more than one shape in the result; a result of one entry sends the no-combo
        // notification.
        bool comboTriggered = s.CanShatterComboAsDirectShape() && combo.Count > 1;
        if (comboTriggered)
        {
            // The timer is set only when no combo is running, so joining a running combo keeps its
            // pending break time and the breaks go on without a pause.
            if (!IsShatterComboActive())
            {
                NextShapeBreakTime = Time.time + GetDelayBetweenShapeDestruction();
            }
            // The summary takes the counters before and after queuing, so listeners can see what
            // this trigger added.
            ShatterDirectShapeChangeSummary summary = new ShatterDirectShapeChangeSummary();
            summary.SaveOldValues(this);
            foreach (GameShape comboShape in combo.Keys)
            {
                // Shapes already pending destroy are left out of the queue and the totals.
                if (!comboShape.IsPendingDestroy())
                {
                    comboShape.TEMP_MarkForDestroy();
                    if (comboShape.HasRenderProxy())
                    {
                        comboShape.GetRenderProxy().HighlightForCombo();
                    }
                    DirectShapesToBreak.Enqueue(comboShape);
                    TotalDirectShapesBrokenInCombo++;
                    TotalDirectShapesPointValueForCombo += comboShape.GetBasePointValue();
                }
            }
            TotalShatterBreakChainsInCombo++;
            summary.SaveNewValues(this);
            Debug.Log("Shatter combo from " + s.GetShapeLayoutType() + " at " + s.GetAnchorBoardPosition() + ": " + TotalDirectShapesBrokenInCombo + " direct shapes");
            Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_PlayerShapeDropComboTrigger, this, new NMShatterTriggerEventArgs(summary));
        }
        else
        {
            Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_PlayerShapeDropNoCombo, this, null);
        }
        return comboTriggered;
    }

    private float GetDelayBetweenShapeDestruction()
    {
        // E.g. 0.2 / 1 gives 0.2 s by default; 0.2 / 2 gives 0.1 s with a modifier of 2.
        return DelayBetweenShapeDestruction / DelayBetweenShapeDestructionGlobalModifier;
    }

    private void Update()
    {
        // At most one shape breaks per frame, so a delay shorter than a frame still gives one
        // break each frame.
        if (IsShatterComboActive() && NextShapeBreakTime <= Time.time)
        {
            BreakNextDirectShape();
            // Counted from now, not from the scheduled time, so a late frame pushes the rest of
            // the combo back.
            NextShapeBreakTime = Time.time + GetDelayBetweenShapeDestruction();
            // Checked after the break, so the completion goes out in the same frame as the last
            // break.
            if (!IsShatterComboActive())
            {
                CompleteShatterCombo();
            }
        }
    }

    private void BreakNextDirectShape()
    {
        GameShape directShape = DirectShapesToBreak.Dequeue();
        Dictionary<GameShape, int> touchers = new Dictionary<GameShape, int>();
        // Touching shapes are collected first, while the direct shape is still on the board.
        directShape.GetTouchingShapesAndCounts(touchers);
        List<BoardSlot> changedSlots = new List<BoardSlot>();
        BreakShape(directShape, changedSlots);
        int proximityShapesBroken = 0;
        // Only Breakable touchers not yet pending destroy break too; they are not queued, so they
        // set off no breaks of their own.
        foreach (GameShape toucher in touchers.Keys)
        {
            if (toucher.GetShapeClassType() == EShapeClassType.Breakable && !toucher.IsPendingDestroy())
            {
                toucher.TEMP_MarkForDestroy();
                BreakShape(toucher, changedSlots);
                proximityShapesBroken++;
                TotalProximityShapesPointValueForCombo += toucher.GetBasePointValue();
            }
        }
        DirectShapesBrokenSoFar++;
        TotalProximityShapesBrokenInCombo += proximityShapesBroken;
        // One gravity drop covers the slots of the direct shape and of all its proximity shapes.
        ActiveBoard.PostShatterGravityDrop(changedSlots);
        // Arguments: one direct shape, this break's proximity count, the running direct count and
        // the running proximity total.
        Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_ShapeBreakComboDirect, this,
            new NotificationShatterComboDirectShapeBreakArgs(1, proximityShapesBroken, DirectShapesBrokenSoFar, TotalProximityShapesBrokenInCombo));
    }

    private void BreakShape(GameShape shape, List<BoardSlot> changedSlots)
    {
        // The slots are copied before the shape is removed, so the gravity drop gets the slots it
        // held.
        shape.GetOccupiedSlotsCopy(changedSlots);
        ActiveBoard.RemoveShapeFromBoardByShapeBreaker(shape);
    }

    // no shape carries a score multiplier of its own: the factor stays 1
    private void CompleteShatterCombo()
    {
        // Built before the reset, so the args carry this combo's totals.
        NotificationShatterComboCompleteArgs args = new NotificationShatterComboCompleteArgs(TotalDirectShapesBrokenInCombo, TotalProximityShapesBrokenInCombo,
            TotalDirectShapesPointValueForCombo, TotalProximityShapesPointValueForCombo, TotalShatterBreakChainsInCombo, 1f);
        // The counters return to zero so the next combo starts from nothing; the queue is already
        // empty here.
        TotalDirectShapesBrokenInCombo = 0;
        TotalDirectShapesPointValueForCombo = 0;
        DirectShapesBrokenSoFar = 0;
        TotalProximityShapesBrokenInCombo = 0;
        TotalProximityShapesPointValueForCombo = 0;
        TotalShatterBreakChainsInCombo = 0;
        Debug.Log("Shatter combo complete: " + args.DirectShapesBroken + " direct, " + args.ProximityShapesBroken + " proximity shapes broken");
        Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_ShatterComboComplete, this, args);
    }
}
