/*
 * Drives the menu for one mainframe. It maps each node ID to one of ten assigned GameObjects. On
 * Start it fetches the shared progression table and gives each node's MainframeMenuSingleNode a
 * visual state and its IDs. Setup runs once per instance because of IsInitialized;
 * HACK_RefreshVisibleProxiesState reapplies the states after progression changes.
 * PlayerCanAttemptNode reads availability from the same table, and OnDrawGizmos draws the camera
 * bounds box in the editor.
 */
using UnityEngine;


[AddComponentMenu("Shatter Crash/Mainframe Menu/Mainframe Group")]
public class MainframeNodesMenuGroup : CoreMonoBehaviour
{
    public EMainframeID MainframeID;

    public GameObject Node1GO;

    public GameObject Node2GO;

    public GameObject Node3GO;

    public GameObject Node4GO;

    public GameObject Node5GO;

    public GameObject Node6GO;

    public GameObject Node7GO;

    public GameObject Node8GO;

    public GameObject Node9GO;
    
    public GameObject Node10GO;

    /// <summary>
    /// Filled by Initialize. PlayerCanAttemptNode and the visual setup both read it, so they need
    /// Initialize to have run first; Start calls Initialize.
    /// </summary>
    private MainframePlayerProgressionTable MainframeCompleteTracker;

    protected bool IsInitialized;

    /// <summary>
    /// Used only for the editor gizmo. DrawWireCube takes a size, so CameraBoundsExtent is the full
    /// width of the box, and the box is drawn in world coordinates.
    /// </summary>
    public Vector3 CameraBoundsCenter = new Vector3( 0.0f, 0.0f, 0.0f);
    public Vector3 CameraBoundsExtent = new Vector3( 1, 1, 1);


    public int MainframeGroupAsIntID
    {
        get
        {
            return (int)this.MainframeID;
        }
        protected set
        {
            this.MainframeID = (EMainframeID)value;
        }
    }


    protected override void Awake()
    {
        base.Awake();

        // An unknown ID is only logged; setup still goes ahead with it.
        if( this.MainframeGroupAsIntID != MFConsts.MF1_ID && 
            this.MainframeGroupAsIntID != MFConsts.MF2_ID && 
            this.MainframeGroupAsIntID != MFConsts.MF3_ID && 
            this.MainframeGroupAsIntID != MFConsts.MFTutorial1_ID )
        {
            Debug.LogError("Unrecogniced mainframe ID:" + this.MainframeGroupAsIntID);
        }
    }

    protected override void Start()
    {
        base.Start();
        this.Initialize();
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(CameraBoundsCenter, CameraBoundsExtent );
    }
    
    /// <summary>
    /// Public and idempotent, so other code can force setup before this object's Start has run.
    /// </summary>
    public void Initialize()
    {
        if (this.IsInitialized)
        {
            return;
        }

        this.MainframeCompleteTracker = HACK_MainframePlayerProgressionTable.GetInstance();
        this.SetupVisibleProxiesForMainframeNodeUnlockState();

        this.IsInitialized = true;
    }


    /// <summary>
    /// Does nothing if the table has no entry for this mainframe. Every node the table lists for
    /// this mainframe needs an assigned GameObject that carries MainframeMenuSingleNode.
    /// </summary>
    private void SetupVisibleProxiesForMainframeNodeUnlockState()
    {
        MainframePlayerStatus frame;
        if (this.MainframeCompleteTracker.GetMainframePlayerStatus(this.MainframeID, out frame))
        {
            foreach (MainframeNodePlayerStatus nodeStatus in frame.NodeUnlockMap )
            {
                GameObject nodeHolder = GetVisibleForNodeID(nodeStatus.NodeID);

                MainframeMenuSingleNode singleNode = nodeHolder.GetComponent<MainframeMenuSingleNode>();
                
                // Unlocked and Completed gives the complete look, and Unlocked otherwise gives the
                // incomplete look. Locked gives the locked look. Any other availability, such as
                // None or UnDetermined, gives the unknown look.
                if (nodeStatus.PlayerAvailability == ENodeAvailability.Unlocked)
                {
                    if (nodeStatus.PlayerCompletion == ENodeCompletion.Completed)
                    {
                        singleNode.SetProgressionStateUnlockedComplete();
                    }
                    else
                    {
                        singleNode.SetProgressionStateUnlockedIncomplete();
                    }
                }
                else if (nodeStatus.PlayerAvailability == ENodeAvailability.Locked)
                {
                    singleNode.SetProgressionStateLockedIncomplete();
                }
                else
                {
                    singleNode.SetProgressionStateUnknownButProbablyLockedComplete();
                }

                // The IDs are stored on the menu node so that later code, such as
                // NodeLinkageDisplay, can look up that node's status again.
                singleNode.SetMainframeAndNodeIDs(nodeStatus.MainframeID, nodeStatus.NodeID);
            }
        }
    }


    /// <summary>
    /// Returns true only when the lookup succeeds and the node is Unlocked. A completed node that
    /// is still unlocked also returns true, and every failure case returns false after logging a
    /// warning.
    /// </summary>
    public bool PlayerCanAttemptNode( int mainframeID, int nodeID)
    {
        bool fine = false;

        MainframeNodePlayerStatus playerNode;
        if (this.MainframeCompleteTracker.GetMainframeNodePlayerStatusAsIntID(mainframeID, nodeID, out playerNode))
        {
            if (playerNode != null)
	        {
                fine = playerNode.PlayerAvailability == ENodeAvailability.Unlocked;
	        }
            else
            {
                Debug.LogWarning("Null node for mainframe:" + mainframeID + " node:" + nodeID);
            }
        }
        else
        {
            Debug.LogWarning("Failed to lookup mainframe node for mainframe:" + mainframeID + " node:" + nodeID);
        }

        return fine;
    }


    public GameObject GetVisibleForNodeID(ENodeID nodeID)
    {
        GameObject associatedGO = null;

        // For an unmapped ID, two errors are logged: one from the default case and one from the
        // null check below.
        switch (nodeID)
        {
            case ENodeID.Node1:
                associatedGO = this.Node1GO;
                break;
            case ENodeID.Node2:
                associatedGO = this.Node2GO;
                break;
            case ENodeID.Node3:
                associatedGO = this.Node3GO;
                break;
            case ENodeID.Node4:
                associatedGO = this.Node4GO;
                break;
            case ENodeID.Node5:
                associatedGO = this.Node5GO;
                break;
            case ENodeID.Node6:
                associatedGO = this.Node6GO;
                break;
            case ENodeID.Node7:
                associatedGO = this.Node7GO;
                break;
            case ENodeID.Node8:
                associatedGO = this.Node8GO;
                break;
            case ENodeID.Node9:
                associatedGO = this.Node9GO;
                break;
            case ENodeID.Node10:
                associatedGO = this.Node10GO;
                break;
            default:
                Debug.LogError("Invalid nodeID:" + nodeID + " specified");
                associatedGO = null;
                break;
        }

        // Also catches a valid ID whose inspector field was left empty.
        if (associatedGO == null)
        {
            Debug.LogError("Didn't find a game object for nodeID:" + nodeID);
        }

        return associatedGO;
    }


    /// <summary>
    /// Reapplies visuals from the table's current state, for example after
    /// DeterminePlayerProgressionFromProfile has recalculated unlocks.
    /// </summary>
    public void HACK_RefreshVisibleProxiesState()
    {
        this.SetupVisibleProxiesForMainframeNodeUnlockState();
    }

}
