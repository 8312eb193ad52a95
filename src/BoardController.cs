/*
 * Defines event arguments carrying a progress percentage, and a base controller that on Awake
 * links itself to the BoardViewerBase component on the same GameObject.
 */
using UnityEngine;

public class progressargs : NMEventArgs
{
    public float ProgressPct;
};

public abstract class BoardControllerBase : CoreMonoBehaviour
{
    protected BoardControllerBase()
    {
    }

    protected BoardViewerBase BoardViewer;

    /// <summary>
    /// Subclasses overriding Awake must call base.Awake, or the viewer link is never made.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        LinkToBoardViewer();
    }

    public BoardViewerBase GetBoardViewer()
    {
        return BoardViewer;    
    }

    protected virtual void LinkToBoardViewer()
    {
        BoardViewer = GetComponent<BoardViewerBase>();
        if ( BoardViewer != null)
        {
            BoardViewer.RegisterBoardController(this);
        }
        else
        {
            Debug.LogError("BoardController Unable to link to BoardViewer");
        }
    }
}
