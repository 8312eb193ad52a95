/*
 * Serializable record of one node's progress for the player: which mainframe and node it is, its
 * type, whether it is available, and whether its primary and secondary objectives are done. The
 * constructor starts every node as available None and Uncompleted. The progression table reads a
 * None availability as a request to work out the node's unlock state.
 */
using UnityEngine;


[System.Serializable]
public class MainframeNodePlayerStatus
{
    public EMainframeID MainframeID;
    public ENodeID NodeID;
    public ENodeAvailability PlayerAvailability;
    public ENodeCompletion PlayerCompletion;
    public bool SecondaryObjCompletion;
    public EMainframeNodeType NodeType;
    /// <summary>
    /// Set to true only by the constructor.
    /// </summary>
    public bool ValidInit
    {
        get;
        protected set;
    }

    public MainframeNodePlayerStatus(EMainframeID mainframeID, 
                                        ENodeID inNodeID,
                                        EMainframeNodeType nodeType)
    {
        this.MainframeID = mainframeID;
        this.NodeID = inNodeID;
        this.PlayerAvailability = ENodeAvailability.None;
        this.PlayerCompletion = ENodeCompletion.Uncompleted;
        this.SecondaryObjCompletion = false;
        this.NodeType = nodeType;

        this.ValidInit = true;
    }

    public int MainframeNpsAsIntID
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

    /// <summary>
    /// Integer form of NodeID, used to match save data and static data that store IDs as ints.
    /// </summary>
    public int NodeNpsAsIntID
    {
        get
        {
            return (int)this.NodeID;
        }
        protected set
        {
            this.NodeID = (ENodeID)value;
        }
    }
}
