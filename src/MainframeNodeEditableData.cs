/*
 * Lets the inspector fill a list of per-node edit data and answers lookups on it by mainframe and
 * node pair, using either enum IDs or their int forms. Each lookup does its own linear Find and
 * returns a bool, with the entry or a text placed in an out parameter. When no entry matches, the
 * text is a fallback message. The validity checks reuse the Get methods and keep only their bool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilLib;

[AddComponentMenu("Shatter Crash/Mainframe Node Setup/Editable Data Container")]
public class MainframeNodeEditableData : CoreMonoBehaviour
{
	/// <summary>
	/// Every lookup scans this list in order, so if two entries share a mainframe and node pair,
	/// only the first is ever returned.
	/// </summary>
	public List<NodeDataContainer> NodeEditData = new List<NodeDataContainer>();
	
    #region Public Interface --------------------------------------
    public bool GetNodeDisplayName(int mainframeID, int nodeID, out string nodeName)
    {
        bool inboundDataValid = false;

        // This default message stays when no entry matches, and the method then returns false.
        nodeName = "Edit Data Not Setup For Node";

        NodeDataContainer nodeData = NodeEditData.Find((NodeDataContainer node) =>
        {
            return node.MainframeAsIntID == mainframeID && node.NodeAsIntID == nodeID;
        });

        // valid data?
        if (null != nodeData)
        {
            if (!string.IsNullOrEmpty(nodeData.NodeDisplayName))
            {
                nodeName = nodeData.NodeDisplayName;
                inboundDataValid = true;
            }
            else
            {
                // A matching entry with a null or empty name also returns false, but with a
                // different message than a missing entry gets.
                nodeName = "Not Found, no name set for node";
            }
        }
        return inboundDataValid;
    }

    public bool HasSecondaryObj(EMainframeID mainframeID, ENodeID nodeID)
    {
        bool mainframeNodeHasSecondaryObj = false;
        NodeDataContainer nodeData = NodeEditData.Find((NodeDataContainer node) =>
        {
            return node.MainframeID == mainframeID && node.NodeID == nodeID;
        });

        // valid data?
        if (null != nodeData)
        {
            // A missing entry reads as having no secondary objective.
            mainframeNodeHasSecondaryObj = nodeData.HasSecondaryObjective;
        }

        return mainframeNodeHasSecondaryObj;
    }

    public bool GetSecondaryObjDescriptionFor(EMainframeID mainframeID, ENodeID nodeID, out string desc)
    {
        bool inboundDataValid = false;

        desc = "Secondary Obj data not setup for node";

        NodeDataContainer nodeData = NodeEditData.Find( (NodeDataContainer node) => 
        {
            return node.MainframeID == mainframeID && node.NodeID == nodeID;
        });

        // valid data?
        if(null != nodeData)
        {
            if (nodeData.HasSecondaryObjective)
			{
				if (!String.IsNullOrEmpty (nodeData.SecondaryObjectiveDescription)) 
				{
					desc = nodeData.SecondaryObjectiveDescription;
				} 
				else 
				{
					desc = "Not Found, no Secondary Obj Description set for mainframe:" + mainframeID + " node:" + nodeID;
				}
			}
			
			// The result follows only the flag. A flagged entry with an empty description returns
			// true along with the placeholder that names both IDs, and an unflagged entry returns
			// false with the default text.
			inboundDataValid = nodeData.HasSecondaryObjective;
		}

        return inboundDataValid;
    }

    public bool GetNodeEditDataForMainframeNode(EMainframeID mainframeID, ENodeID nodeID, out NodeDataContainer data)
    {
		bool inboundDataValid = false;
		
		// data is null when nothing matches, so callers must check the returned bool before using
		// it.
		data = NodeEditData.Find( (NodeDataContainer node) => 
		{
		    return node.MainframeID == mainframeID && node.NodeID == nodeID;
		});
		
		// valid data?
		if(null != data)
		{
			inboundDataValid = true;
		}

		return inboundDataValid;
	}

    public bool GetNodeEditDataForMainframeNodeAsIntID(int mainframeID, int nodeID, out NodeDataContainer data)
    {
        bool inboundDataValid = false;

        data = NodeEditData.Find((NodeDataContainer node) =>
        {
            return node.MainframeAsIntID == mainframeID && node.NodeAsIntID == nodeID;
        });

        // valid data?
        if (null != data)
        {
            inboundDataValid = true;
        }

        return inboundDataValid;
    }

    public bool IsValidMainframeNodeCombination(EMainframeID mainframeID, ENodeID nodeID)
    {
        bool isValid = false;
        NodeDataContainer data;

        // The found entry is discarded, so validity here means only that some entry exists for the
        // pair.
        isValid = GetNodeEditDataForMainframeNode(mainframeID, nodeID, out data);

        return isValid;
    }

    public bool IsValidMainframeNodeCombinationAsIntID(int mainframeID, int nodeID)
    {
        bool isValid = false;
        NodeDataContainer data;

        isValid = GetNodeEditDataForMainframeNodeAsIntID(mainframeID, nodeID, out data);

        return isValid;
    }
	#endregion --------------------------------------
}
