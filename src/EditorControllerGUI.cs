/*
 * Immediate-mode panel and input handler for the board editor. Start links the
 * BoardControllerEditorMode on the same GameObject and loads a background texture. Update turns
 * mouse clicks, scroll and keys into calls on that controller, and OnGUI draws the selected
 * shape's details plus layout buttons. Clicking a shape selects it and moves the camera to it,
 * while clicking a slot tries to place a shape there. Arrow, Minus and Equals keys move the
 * selected shape, or the camera when nothing is selected.
 */
using UnityEngine;


//EditorControllerGUI is the main class that renders
//the editor ocntrols, and intercepts the input commands for the most part.  
//Any other complex logic should be devolved to the EditorController
//or another appropriate class.
public class EditorControllerGUI : CoreMonoBehaviour 
{
	/// <summary>
	/// Start replaces any inspector value with the component found on this GameObject; if none is
	/// found, the existing value is kept and an error is logged.
	/// </summary>
	public BoardControllerEditorMode EditorController;

    /// <summary>
    /// Tint used only while drawing the info box: white at 85% alpha, so the box is slightly
    /// see-through.
    /// </summary>
    private Color BGTextureColor = new Color(1.0f, 1.0f,1.0f, .85f);
    private GUIStyle SelectedShapeBGStyle;
    private bool SelectedShapeBGStyleInit = false;
    private Texture2D BGTexture;

	// Use this for initialization
    protected override void Start()
    {
        base.Start();
        // Linking runs in Start so the controller reference is in place before the first Update
        // and OnGUI use it.
        LinkAndSetEditorController();

        if(BGTexture == null)
        { 
            string bgpath = "BlackWithAlphaTex";
            // Resources.Load returns null when nothing exists at the path; in that case a warning
            // is logged and the style background stays null.
            BGTexture = Resources.Load(bgpath) as Texture2D;
            if(BGTexture == null)
            {
                Debug.LogWarning("Unable to load asset (" + bgpath + ")");
            }
        }
    }

    /// <summary>
    /// lastset stays false until the first click, so gizmos never draw the default-valued LastRay.
    /// </summary>
    bool lastset = false;
    Ray LastRay;
	// Update is called once per frame
	void Update ()
	{
		// Mouse handling runs before keyboard handling, so a shape selected by a click this frame
		// is already the one the arrow keys act on.
		CheckMouseInput();
        CheckKeyboardInput();
	}

    private void SetEditorController(BoardControllerEditorMode controller)
    {
        EditorController = controller;
    }

    //May need a callback instead of linking, but
    //I don't think so right now, just do linking from Sart for now
    private void LinkAndSetEditorController()
    {
        BoardControllerEditorMode controller = gameObject.GetComponent<BoardControllerEditorMode>();
        if(controller != null)
        {
            SetEditorController(controller);
        }
        else
        {
            Debug.LogError("Unable to link to controller editor");
        }
    }

    void OnGUI()
    {
        //UI should only office with valid board controller editor
        if (EditorController != null)
        {
            DrawSelectedShapeInfo();
            DrawShapeSelectionButtons();

            // GUILayout stacks controls in call order, so this prompt appears below the shape
            // buttons.
            if (!EditorController.EditorBoardInitialized())
            {
                GUILayout.Label("No Editor Board created yet");
                DrawCreateEditorBoard();
            }
        }
        else
        {
            GUILayout.Label("No controller editor found");
        }
    }

    private void DrawSelectedShapeInfo()
    {
        GameShapeEditorProxy proxy = EditorController.GetSelectedShapeProxy();
        
        //No selected shape, no shape to display info for, early out
        if(proxy == null)
        {
            return;
        }

        //Safeguard if we have a proxy but no header shape early out
        GameShape primaryShape = proxy.GetPrimaryShape();
        if(primaryShape == null)
        {
            return;
        }

        // The style is built lazily on the first draw because GUI.skin can only be read inside
        // OnGUI; the flag keeps it from being rebuilt every frame.
        if(!SelectedShapeBGStyleInit)
        {
           
            SelectedShapeBGStyle = new GUIStyle(GUI.skin.GetStyle("box"));
            SelectedShapeBGStyle.normal.background = BGTexture;
            SelectedShapeBGStyleInit = true; 
        }
        
        // Labels are capped at 40% of screen width, the same width fraction given to the
        // background box.
        float guiWidth = Screen.width * .4f;
        string shapeInfoString = GetLayoutAndClassInfoSummaryString(primaryShape);


        // The tint is applied only around the box and then restored, so the labels below draw in
        // the previous color.
        Color oldColor = GUI.color;
        GUI.color = BGTextureColor;
        // The box is drawn first so that the layout labels that follow render over it.
        GUI.Box(UIHelpers.RectByScreenPct(0f, 0f, .4f, .3f), string.Empty, SelectedShapeBGStyle);
        GUI.color = oldColor;

        GUILayout.Label("Selected Shape On Board:", GUILayout.MaxWidth(guiWidth));
        GUILayout.Label("\t" + shapeInfoString, GUILayout.MaxWidth(guiWidth));
        GUILayout.Label("\t" + "BoardPosition:" + primaryShape.GetAnchorBoardPosition().ToString(false));
        
        bool isBreakableCombo;
        int comboTouchCount;
        // Both values come back from the controller as out parameters for the current selection.
        EditorController.GetShatterInfoForSelectedShape(out isBreakableCombo, out comboTouchCount);

        GUILayout.Label(string.Format("\t" + "In Breakable Combo:{0}", isBreakableCombo), GUILayout.MaxWidth(guiWidth));
        GUILayout.Label(string.Format("\t" + "Combo Touch Count:{0}", comboTouchCount), GUILayout.MaxWidth(guiWidth));

        // A single button toggles the view: it offers the shatter-only view while all shapes are
        // shown, and the show-all view otherwise.
        if(!EditorController.IsShowingOnlySelectedShatterComboShapes)
        {
            if (GUILayout.Button("Show Only Shatter Shapes"))
            {
                EditorController.ShowOnlySelectedShatterComboShapeProxiesGroup();
            }
        }
        else
        {
            if (GUILayout.Button("Show All Shapes"))
            {
                EditorController.ShowAllShapes();
            }
        }
    }

    private void DrawCreateEditorBoard()
    {
        
    }

    private void DrawShapeSelectionButtons()
    {
        // Buttons are capped at a quarter of the screen width; each one only sets the controller's
        // active layout type.
        float guiWidth = Screen.width * .25f;

        if (GUILayout.Button("T Shape", GUILayout.MaxWidth(guiWidth)))
        {
            EditorController.SetActiveLayoutType(EShapeLayoutType.ShapeT);
        }

        if (GUILayout.Button("H. Column Shape", GUILayout.MaxWidth(guiWidth)))
        {
            EditorController.SetActiveLayoutType(EShapeLayoutType.ShapeHorizontalColumn);
        }

        if (GUILayout.Button("V. Column Shape", GUILayout.MaxWidth(guiWidth)))
        {
            EditorController.SetActiveLayoutType(EShapeLayoutType.ShapeVerticalColumn);
        }

        if (GUILayout.Button("L Shape", GUILayout.MaxWidth(guiWidth)))
        {
            EditorController.SetActiveLayoutType(EShapeLayoutType.ShapeL);
          
        }

        if (GUILayout.Button("Z Shape", GUILayout.MaxWidth(guiWidth)))
        {
            EditorController.SetActiveLayoutType(EShapeLayoutType.ShapeZ);
        }

        if (GUILayout.Button("Square Shape", GUILayout.MaxWidth(guiWidth)))
        {
            EditorController.SetActiveLayoutType(EShapeLayoutType.ShapeSquare);
        }

        if (GUILayout.Button("Breakable Block", GUILayout.MaxWidth(guiWidth)))
        {
            EditorController.SetActiveLayoutType(EShapeLayoutType.ShapeSingleBlock);
        }
    }

    private string GetLayoutAndClassInfoSummaryString(GameShape shape)
    {
        string returnString = string.Format("ShapeLayout:{0} ShapeType:{1}", shape.GetShapeLayoutType(), shape.GetShapeClassType());
        return returnString;
    }

    void OnDrawGizmos()
    {
        if (lastset) // Did we ever call raycast?
        {
            // The drawn length matches the 1000-unit distance used for click raycasts.
            Gizmos.DrawRay(LastRay.origin, LastRay.direction * 1000);
        }
    }

    private void CheckMouseInput()
    {
        
        if (Input.GetMouseButtonDown(0))
        {
            // Only the frame in which the left button goes down counts; the ray is also kept for
            // gizmo drawing.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            LastRay = ray;
            lastset = true;
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 1000f))
            {
                GameObject parent = hit.collider.gameObject;

                //First find the parent shape proxy and select it since we may have clicked on the block
                GameShapeEditorProxy parentShapeProxy = GameObjectHelpers.FindParentGameObjectComponent<GameShapeEditorProxy>(parent);
                if(parentShapeProxy != null)
                {
                    EditorController.SetSelectedShapeProxy(parentShapeProxy);
                    EditorController.UpdateCameraPositionForShape(parentShapeProxy);
                }

                // The hit object itself must carry the slot proxy. If it does, the controller
                // tries to add a shape at that slot's board position, and the outcome is only
                // logged.
                if (hit.collider.gameObject.GetComponent<BoardSlotEditorProxy>() != null)
                {
                    var proxy = hit.collider.gameObject.GetComponent<BoardSlotEditorProxy>();

                    GameShape createdShape = EditorController.TryToAddSelectedShapeAtPlace(proxy.BoardPos);
                    if (createdShape != null)
                    {
                        Debug.Log("Fit new shape there " + createdShape);
                    }
                    else
                    {
                        Debug.LogWarning("Cannot fit shape");
                    }
                }
            }
        }

        // Scrolling up zooms in by one orthographic unit but never below 1; for example, a size of
        // 1.5 stays as it is because 0.5 fails the check. Scrolling down zooms out with no upper
        // limit.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            float newsize = Camera.main.orthographicSize - 1f;
            if (newsize >= 1)
                Camera.main.orthographicSize = newsize;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            Camera.main.orthographicSize++;
        }
    }

    private void CheckKeyboardInput()
    {
        // The shape is removed through the proxy's primary shape before the selection is cleared,
        // because clearing first would leave nothing to remove.
        if (EditorController.GetSelectedShapeProxy() != null && Input.GetKeyDown(KeyCode.Backspace))
        {
            EditorController.RemoveShapeFromBoard(EditorController.GetSelectedShapeProxy().GetPrimaryShape());
            EditorController.ClearSelectedShapeProxy();
        }

        // The flag marks whether a move key was pressed at all, because posMove always holds some
        // value.
        bool validPosMove = true;
        BoardPosition posMove = new BoardPosition();
        // Only the first matching key in this chain counts in a frame. Up/Down step Y, Left/Right
        // step X, and Minus/Equals step Z, each by one.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            posMove = new BoardPosition(0, 1, 0);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            posMove = new BoardPosition(0, -1, 0);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            posMove = new BoardPosition(-1, 0, 0);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            posMove = new BoardPosition(1, 0, 0);
        }
        else if (Input.GetKeyDown(KeyCode.Minus))
        {
            posMove = new BoardPosition(0, 0, -1);
        }
        else if (Input.GetKeyDown(KeyCode.Equals))
        {
            posMove = new BoardPosition(0, 0, 1);
        }
        else
        {
            validPosMove = false;
        }

        if (validPosMove)
        {
            // A selected shape is moved by the offset and the camera follows it; with no
            // selection, the same offset shifts the camera instead.
            if (EditorController.GetSelectedShapeProxy() != null)
            {
                EditorController.MoveShapeOnBoardWithPlayerGrabByOffset(EditorController.GetSelectedShapeProxy().GetPrimaryShape(), posMove);
                EditorController.UpdateCameraPositionForShape(EditorController.GetSelectedShapeProxy());
            }
            else
            {
                EditorController.ShiftCameraPosByOffsetXY(posMove);
            }

        }
    }
}
