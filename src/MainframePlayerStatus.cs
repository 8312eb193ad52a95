/*
 * Groups the node statuses of one mainframe and finds a node's status by enum ID or by integer ID.
 * The progression table builds one of these per mainframe and fills NodeUnlockMap from the config.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class MainframePlayerStatus
{
    public EMainframeID MainframeID;
    public List< MainframeNodePlayerStatus> NodeUnlockMap = new List<MainframeNodePlayerStatus>();

    public MainframePlayerStatus( EMainframeID mainframeID)
    {
        this.MainframeID = mainframeID;
    }

    public int MainframePsAsIntID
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
    /// Returns the first node whose ID matches, ignoring node type; returns false with a null node
    /// when nothing matches.
    /// </summary>
    public bool GetPlayerStatusForNodeID(ENodeID nodeID, out MainframeNodePlayerStatus node)
    {
        bool found = false;

        node = NodeUnlockMap.Find( temp => temp.NodeID == nodeID);
        if( node != null )
        {
            found = true;
        }

        return found;
    }

    /// <summary>
    /// Same lookup but compares the integer form of the ID, as save and static data store it.
    /// </summary>
    public bool GetPlayerStatusForNodeAsIntID(int nodeID, out MainframeNodePlayerStatus node)
    {
        bool found = false;

        node = NodeUnlockMap.Find(temp => temp.NodeNpsAsIntID == nodeID);
        if (node != null)
        {
            found = true;
        }

        return found;
    }
}
