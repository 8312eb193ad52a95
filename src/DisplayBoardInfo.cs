/*
 * Draws a debug overlay of shape-proxy counts for the first BoardControllerPrototype found in the
 * scene. It also draws buttons that hide or show every proxy and that toggle FunnyBusinessOn on a
 * ShapeProxyOcclusionCulling instance. Each GUI pass looks up the controller again, so nothing is
 * cached and the panel disappears whenever no controller or board exists. Rows stack down the left
 * edge, starting at 40% of the screen height and moving down 4% per row.
 */
using UnityEngine;

public class DisplayBoardInfo : CoreMonoBehaviour
{
    #region DisplayBoardInfo Members

    public DisplayBoardInfo()
    {
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    private void OnGUI()
    {
        InternalOnGUI();
    }

    private void InternalOnGUI()
    {
        // The lookup runs on every OnGUI call, so the overlay always follows whichever controller
        // currently exists.
        BoardControllerPrototype controller = FindObjectOfType(typeof(BoardControllerPrototype)) as BoardControllerPrototype;
        if (controller != null)
        {
            GameBoard boardCur = controller.board;
            if (boardCur != null)
            {
                DrawBoardInfo(controller, boardCur);
            }
        }
    }

    void DrawBoardInfo(BoardControllerPrototype controller, GameBoard board)
    {
        if (board != null)
        {
            // curPct is the top of the next row as a fraction of screen height; each row is 4%
            // tall, so the first label sits at 0.40 and the second at 0.44.
            float curPct = 0.4f;
            float inc = .04f;

            GUI.Label(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), "Shape Count: " + board.GetShapesOnBoardCount());
            curPct += inc;

            int proxyInterpCount = 0;
            int proxyVisibleCount = 0;
            int trueResultCount = 0;
            int occluderResultCount = 0;
            foreach (GameShape shape in board.ShapeList)
            {
                // Shapes without a GameShapeProxy render proxy are skipped by all four counters
                // below.
                if (shape != null && shape.HasRenderProxy() && shape.GetRenderProxy() is GameShapeProxy)
                {

                    GameShapeProxy shapeProxy = shape.GetRenderProxy() as GameShapeProxy;
                    if (shapeProxy.IsProxyVisible())
                    {
                        proxyVisibleCount++;
                    }
                    if (shapeProxy.ShapeDropInterpActive)
                    {
                        proxyInterpCount++;
                    }
                    // The two occluder counts differ only in the first IsOccluding argument, which
                    // the labels call the R check, so the panel shows both results side by side.
                    if (shapeProxy.IsOccluding(true, true))
                    {
                        trueResultCount++;
                    }
                    if (shapeProxy.IsOccluding(false, true))
                    {
                        occluderResultCount++;
                    }
                }
            }
            GUI.Label(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), "Visible Count: " + proxyVisibleCount);
            curPct += inc;
            GUI.Label(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), "Proxy Interp Count: " + proxyInterpCount);
            curPct += inc;
            GUI.Label(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), "occluder (Rcheck): " + trueResultCount);
            curPct += inc;
            GUI.Label(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), "occluder (no R check): " + occluderResultCount);
            curPct += inc;



            // GUI.Button returns true only on the event in which it is clicked, so the loop runs
            // once per click.
            if (GUI.Button(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), "turn off"))
            {
                int count = 0;
                foreach (GameShape shape in board.ShapeList)
                {
                    count++;
                    shape.GetRenderProxy().HideProxy(true);
                }
                Debug.Log("Turned off" + count);
            }
            curPct += inc;
            if (GUI.Button(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), "turn on"))
            {
                foreach (GameShape shape in board.ShapeList)
                {
                    shape.GetRenderProxy().HideProxy(false);
                }
            }
            curPct += inc;

            // The toggle row appears only when such a component exists, and curPct advances only
            // in that case.
            ShapeProxyOcclusionCulling cullingProps = FindObjectOfType(typeof(ShapeProxyOcclusionCulling)) as ShapeProxyOcclusionCulling;
            if (cullingProps != null)
            {
                // The label names the action a click will take, not the current state.
                string funnyTitle = (cullingProps.FunnyBusinessOn) ? "turn funny off" : "turn funny on";

                if (GUI.Button(UIHelpers.RectByScreenPct(0.01f, curPct, 0.2f, inc), funnyTitle))
                {
                    cullingProps.FunnyBusinessOn = !cullingProps.FunnyBusinessOn;
                }
                curPct += inc;
            }

        }
    }
    #endregion
}
