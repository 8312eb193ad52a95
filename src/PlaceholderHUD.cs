/*
 * A debug overlay drawn with Unity's immediate-mode GUI. It shows game time, move counters, shape
 * count and the share of exposed vertical stacks, and prints the camera and cursor board
 * positions. It also offers buttons that switch the controller's active shape layout or nudge the
 * board cursor. It reads a BoardControllerPrototype and a GameManagerStandard found on the same
 * GameObject in Start, then disables itself, so nothing is drawn until another script sets enabled
 * to true; the pause menu's debug info button does that toggling.
 */
using UnityEngine;

public class PlaceholderHUD : CoreMonoBehaviour 
{
    /// <summary>
    /// Both references come from GetComponent in Start and may be null. OnGUI checks both before
    /// any drawing helper touches them.
    /// </summary>
    private BoardControllerPrototype controller;
    private GameManagerStandard GameManager;

    /// <summary>
    /// Gates the four cursor arrow buttons in OnGUI. It starts false and, being protected, can be
    /// set by subclasses.
    /// </summary>
    protected bool ShowMovementControlButtons;
    /// <summary>
    /// Whether the layout button list is expanded. It is flipped by the Show and Hide buttons in
    /// DevUI_SelectActiveLayout.
    /// </summary>
    private bool ShowShapeLayoutSelection;

    protected override void Start()
    {
        base.Start();
        controller = GetComponent<BoardControllerPrototype>();
        GameManager = GetComponent<GameManagerStandard>();
        if (GameManager == null)
        {
            Debug.LogWarning("Failed to link to ShatterManager on gameObject " + gameObject.name);
        }

        // Disabling the component stops Unity from calling OnGUI, so the overlay is off by
        // default.
        enabled = false;
    }

    private void DrawCursorPositions()
    {
        //draw info about what selector does
        float ytop = 0.15f;
        float yheight = 0.03f;
        float xleft = 0.025f;
        float width = 0.2f;

        // Rows are placed by screen fractions: the first at 0.15 from the top, the second at 0.18
        // after adding the 0.03 row height.
        GUI.Label(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Current camera " + controller.CameraBoardPosUnclamped.ToString(false));
        ytop += yheight;
        GUI.Label(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Board Cursor " + controller.BoardCursorPosition.ToString(false));
        ytop += yheight;
    }

    private void DevUI_SelectActiveLayout()
    {
        float ytop = 0.25f;
        float yheight = 0.04f;
        float xleft = 0.025f;
        float width = 0.2f;

        // When expanded, a Hide button at 0.25 is followed by seven layout buttons at 0.04 steps,
        // from 0.29 down to 0.53. Each click calls SetActiveLayout with one EShapeLayoutType.
        if (ShowShapeLayoutSelection)
        {
            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Hide Shape Selection"))
            {
                ShowShapeLayoutSelection = false;
            }
            ytop += yheight;
            
            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "T Shape"))
            {
                controller.SetActiveLayout(EShapeLayoutType.ShapeT);
            }
            ytop += yheight;

            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "H. Column Shape"))
            {
                controller.SetActiveLayout(EShapeLayoutType.ShapeHorizontalColumn);
            }
            ytop += yheight;

            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "V. Column Shape"))
            {
                controller.SetActiveLayout(EShapeLayoutType.ShapeVerticalColumn);
            }
            ytop += yheight;

            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "L Shape"))
            {
                controller.SetActiveLayout(EShapeLayoutType.ShapeL);
            }
            ytop += yheight;

            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Z Shape"))
            {
                controller.SetActiveLayout(EShapeLayoutType.ShapeZ);
            }
            ytop += yheight;

            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Square Shape"))
            {
                controller.SetActiveLayout(EShapeLayoutType.ShapeSquare);
            }
            ytop += yheight;

            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Crystal Block"))
            {
                controller.SetActiveLayout(EShapeLayoutType.ShapeSingleBlock);
            }
        }
        else
        {
            //closed shape selection
            if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Show Shape Selection"))
            {
                ShowShapeLayoutSelection = true;
            }
            ytop += yheight;
        }
    }

    private void DrawDebugStats(float ytop, float yheight)
    {

        //Debug Information
        GUILayout.BeginArea(UIHelpers.RectByScreenPct(0.75f, ytop, 0.25f, 0.5f));
        GUILayout.Label(string.Format("Game Time: {0:0}", GameManager.GetGameTime()));
        GUILayout.Label("CursorMoveCounter: " + GameManager.GameStatContainer.STAT_CursorMoveCounter);
        GUILayout.Label("ShapeMoveCounter: " + GameManager.GameStatContainer.STAT_ShapeMoveCounter);
        GUILayout.Label("ShapeDropAttemptID: " + controller.ShapeDropAttemptID);
        // The board may be null, in which case the shape count shows 0.
        GUILayout.Label(string.Format("Shape Count: {0}", controller.board != null ? controller.board.GetShapesOnBoardCount() : 0));

        // Float division of cleared vertical stacks by slots on the XY plane. Example: 12 of 48
        // gives 0.25, shown as 25.00%. Because both operands are floats, a zero slot count yields
        // NaN or infinity rather than an exception.
        float percentExposed = (float)GameManager.NumClearVerticalStacksPlaneXY / (float)GameManager.NumSlotsOnPlaneXY;

        //multiply by 100 for percentage
        percentExposed = percentExposed * 100;

        GUILayout.Label(string.Format("Exposed: {0}/{1} - {2:0.00}%", GameManager.NumClearVerticalStacksPlaneXY, GameManager.NumSlotsOnPlaneXY, percentExposed));

        GUILayout.EndArea();
    }

    void OnGUI()
    {
        if (controller == null || GameManager == null)
        {
            return;
        }
        float ytop = 0.08f;
        float yheight = 0.04f;
        
        // Stats, cursor positions and layout buttons are drawn on every GUI pass. Only the arrow
        // buttons below depend on ShowMovementControlButtons.
        DrawDebugStats(ytop, yheight);

        DrawCursorPositions();
        DevUI_SelectActiveLayout();

        //center buttons
        float width = 0.15f;
        float yheightbig = 0.09f;
        ytop = 0.7f;
        if (ShowMovementControlButtons)
        {
            // Starts as a zero vector with changeCursor false, so the controller is called only in
            // a pass where an arrow was clicked. If several arrows reported true in one pass, the
            // last one checked would win.
            BoardPosition moveVec = new BoardPosition(0, 0, 0);
            bool changeCursor = false;
            if (GUI.Button(UIHelpers.RectByScreenPct(0.65f, ytop, width, yheightbig), "Up"))
            {
                moveVec = new BoardPosition(0, 1, 0);
                changeCursor = true;
            }
            // Up sits at 0.7 and Left and Right share the row at 0.79 (x 0.5 and 0.8). Down is at
            // 0.88, and Up and Down are both at x 0.65.
            ytop += yheightbig;

            if (GUI.Button(UIHelpers.RectByScreenPct(0.5f, ytop, width, yheightbig), "Left"))
            {
                moveVec = new BoardPosition(-1, 0, 0);
                changeCursor = true;
            }

            if (GUI.Button(UIHelpers.RectByScreenPct(0.8f, ytop, width, yheightbig), "Right"))
            {
                moveVec = new BoardPosition(1, 0, 0);
                changeCursor = true;
            }
            ytop += yheightbig;

            if (GUI.Button(UIHelpers.RectByScreenPct(0.65f, ytop, width, yheightbig), "Down"))
            {
                moveVec = new BoardPosition(0, -1, 0);
                changeCursor = true;
            }

            if (changeCursor)
            {
                controller.Input_HandleCursorMoveInput(moveVec);
            }
            
        }
    }
}
