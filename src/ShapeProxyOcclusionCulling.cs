/*
 * Recomputes which shape proxies on the board should render, driven by notifications.
 * MyNotificationCallback turns grab-move, direct combo-break and explicit recalc notifications
 * into pending-request state. Each LateUpdate then runs at most one culling pass, when a request
 * is pending or SlowRemapTimeInterval has elapsed, and clears the requests. A fast pass
 * re-evaluates only proxies whose renderer is off, while a full pass evaluates them all.
 * NewDoCrazyVisStuff and DoCrazyVisStuff first build an occluder map of every shape and then pass
 * it to each proxy's evaluation.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShapeProxyOcclusionCulling : CoreMonoBehaviour
{
    /// <summary>
    /// Flipped by a button in the DisplayBoardInfo overlay.
    /// </summary>
    public bool FunnyBusinessOn { get; set; }
    /// <summary>
    /// Counts fast passes that ran before the timed interval elapsed; each full pass resets it to
    /// 0.
    /// </summary>
    private int SlowOcclusionCalcCancel = 0;
    /// <summary>
    /// Maps each shape to its IsOccluding(false, true) result; each map-based pass refills it from
    /// scratch.
    /// </summary>
    private Dictionary<GameShape, bool> OccluderMap = new Dictionary<GameShape, bool>();

    /// <summary>
    /// Number of notifications since the last pass; any value above 0 triggers a pass in the next
    /// LateUpdate.
    /// </summary>
    private int RequestedOcclusionRemap = 0;
    private bool RequestedFastRemap = false;
    private bool RequestedSlowRemap = false;
    /// <summary>
    /// Time.time at or after which a full pass runs even without requests; the starting value of 1
    /// delays the first such pass to about one second into the game.
    /// </summary>
    private float NextSlowOcclusionTime = 1.0f;
    private float SlowRemapTimeInterval = 1.0f;
    /// <summary>
    /// Found on first need and cached; the scene search repeats while it is still null.
    /// </summary>
    private BoardControllerPrototype HACK_GameBoardHoldingController;

    /// <summary>
    /// When set, DoCrazyVisStuff returns right after building the occluder map.
    /// </summary>
    public bool JustGenOccluderMap = false;

    protected override void Awake()
    {
        base.Awake();
        // Registered in Awake and removed in OnDestroy, so the shared manager stops calling back
        // once this component is destroyed.
        RegisterForNotificationEvents();
    }

    private void OnDestroy()
    {
        UnRegisterForNotificationEvents();
    }

    private void RegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeGrabMoveSuccess, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeBreakComboDirect, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_RequestShapeOcclusionRecalcSlow, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_RequestShapeOcclusionRecalcFast, MyNotificationCallback);
    }

    private void UnRegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeGrabMoveSuccess, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeBreakComboDirect, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_RequestShapeOcclusionRecalcSlow, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_RequestShapeOcclusionRecalcFast, MyNotificationCallback);
    }

    protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
    {
        // A grab-move only raises the count, so its pass is a full one unless a fast flag is also
        // set before the next LateUpdate.
        if (category == GeneralEvents.Notification_ShapeGrabMoveSuccess)
        {
            RequestedOcclusionRemap++;
        }
        else if (category == GeneralEvents.Notification_ShapeBreakComboDirect)
        {
            RequestedOcclusionRemap++;
            RequestedFastRemap = true;
        }
        else if (category == GeneralEvents.Notification_RequestShapeOcclusionRecalcSlow)
        {
            RequestedOcclusionRemap++;
            RequestedSlowRemap = true;
        }
        else if (category == GeneralEvents.Notification_RequestShapeOcclusionRecalcFast)
        {
            RequestedOcclusionRemap++;
            RequestedFastRemap = true;
        }
    }

    public void NewDoCrazyVisStuff(GameBoard board, bool dofasterCheck)
    {
        // Cleared first because Dictionary.Add throws on a key that is already present.
        OccluderMap.Clear();
        GameShapeProxy proxyEval = null;

        foreach (GameShape eachShape in board.ShapeList)
        {
            proxyEval = eachShape.GetRenderProxy() as GameShapeProxy;
            if (proxyEval != null)
            {
                OccluderMap.Add(eachShape, proxyEval.IsOccluding(false, true));
            }
            else
            {
                OccluderMap.Add(eachShape, false);
            }
        }

        // The second loop runs only after the map is complete, so every proxy sees occlusion data
        // for all shapes, including ones later in the list.
        foreach (GameShape eachShape in board.ShapeList)
        {
            proxyEval = eachShape.GetRenderProxy() as GameShapeProxy;
            // With dofasterCheck set, proxies whose renderer is already on are skipped, so only
            // hidden shapes are re-evaluated.
            if (proxyEval != null && (!dofasterCheck || (dofasterCheck && !proxyEval.IsProxyRendererEnabled())))
            {
                proxyEval.EvaluateProxyVisibility(OccluderMap);
            }
        }
    }

    public void DoShapeVisibilityOcclusionCulling(GameBoard board, bool onlyEvaluateHiddenShape)
    {
        GameShapeProxy proxyEval = null;
        foreach (GameShape eachShape in board.ShapeList)
        {
            proxyEval = eachShape.GetRenderProxy() as GameShapeProxy;
            if (proxyEval != null && (!onlyEvaluateHiddenShape || (onlyEvaluateHiddenShape && !proxyEval.IsProxyRendererEnabled())))
            {
                proxyEval.EvaluateProxyVisibility();
            }
        }
    }

    private void ShapeProxyOcclusionUpdateCheck()
    {
        // This global debug switch turns off all culling, including the timed pass.
        if (!DebugSettings.ShapeCullingEnabled)
        {
            return;
        }
        if (RequestedOcclusionRemap > 0 || NextSlowOcclusionTime <= Time.time)
        {

            if (HACK_GameBoardHoldingController == null)
            {
                HACK_GameBoardHoldingController = FindObjectOfType(typeof(BoardControllerPrototype)) as BoardControllerPrototype;
            }
            if (HACK_GameBoardHoldingController != null)
            {
                GameBoard board = HACK_GameBoardHoldingController.board;

                bool onlyEvaluateHiddenShape = false;

                // A slow request wins over a fast one; with neither flag set, for a grab-move
                // alone or the timer, the pass is full.
                if (RequestedSlowRemap)
                {
                    onlyEvaluateHiddenShape = false;
                }
                else if (RequestedFastRemap)
                {
                    onlyEvaluateHiddenShape = true;
                }
                // A fast pass that runs before the timed interval has elapsed is counted here.
                if (NextSlowOcclusionTime > Time.time && onlyEvaluateHiddenShape)
                {
                    SlowOcclusionCalcCancel++;
                }

                DoShapeVisibilityOcclusionCulling(board, onlyEvaluateHiddenShape);

                // Any pass, fast or full, pushes the next timed pass back by the interval; a pass
                // at 10.2 s moves it to 11.2 s.
                NextSlowOcclusionTime = Time.time + SlowRemapTimeInterval;
                if (!onlyEvaluateHiddenShape)
                {
                    SlowOcclusionCalcCancel = 0;
                }
            }

            // Requests are cleared even when no controller was found, so they are dropped rather
            // than retried.
            RequestedOcclusionRemap = 0;
            RequestedFastRemap = false;
            RequestedSlowRemap = false;
        }
    }

    void LateUpdate()
    {
        ShapeProxyOcclusionUpdateCheck();
    }

    private void DoCrazyVisStuff(GameBoard board, bool dofasterCheck)
    {
        // Counts proxies whose evaluated visibility differs from their renderer state beforehand,
        // in either direction.
        int iOn = 0;
        OccluderMap.Clear();
        GameShapeProxy proxyEval = null;
        foreach (GameShape eachShape in board.ShapeList)
        {
            proxyEval = eachShape.GetRenderProxy() as GameShapeProxy;
            if (proxyEval != null)
            {
                OccluderMap.Add(eachShape, proxyEval.IsOccluding(false, true));
            }
            else
            {
                OccluderMap.Add(eachShape, false);
            }
        }

        if (JustGenOccluderMap)
        {
            return;
        }

        bool CurVis, EvalVis;
        foreach (GameShape eachShape in board.ShapeList)
        {
            proxyEval = eachShape.GetRenderProxy() as GameShapeProxy;
            if (proxyEval != null && (!dofasterCheck || (dofasterCheck && !proxyEval.IsProxyRendererEnabled())))
            {
                CurVis = proxyEval.IsProxyRendererEnabled();
                EvalVis = proxyEval.EvaluateProxyVisibility(OccluderMap);
                if (CurVis != EvalVis)
                {
                    iOn++;
                }
            }
        }
        Debug.Log("turned on :" + iOn);
    }
}
