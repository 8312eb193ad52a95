/*
 * Save record of one node's progress within one mainframe, written with short JsonName keys. It
 * holds two objective flags plus a list of per-suit completion counts. SaveCompletionInfoForNode
 * records an attempt, finding or adding the entry for the suit used.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class MainframeNodeProgressionSaveData 
{
	[JsonName("mid")]
	public int MainframeID;

	[JsonName("nid")]
	public int NodeID;

	[JsonName("poc")]
	public bool PrimaryObjectiveComplete;

	[JsonName("soc")]
	public bool SecondaryObjectiveComplete;

	[JsonName("nsi")]
	public List<NodeSuitCompletionInfo> NodeSuitInfo = new List<NodeSuitCompletionInfo>();


    public MainframeNodeProgressionSaveData()
    {
        PrimaryObjectiveComplete = false;
        SecondaryObjectiveComplete = false;
    }

	public MainframeNodeProgressionSaveData(int mainframeID, int nodeID)
	{
		MainframeID = mainframeID;
		NodeID = nodeID;
	}


	public void SaveCompletionInfoForNode(ESuitType suitUsed, ENodeCompletion newCompletion, bool secondarycompletion)
	{
		// The suit entry is added even when the attempt did not complete, with TimesCompleted left
		// at 0; the flags are only ever set, never cleared.
		NodeSuitCompletionInfo nodeCompleteInfo = FindOrSetupNodeSuitCompletionInfoForNode(suitUsed);
		if (newCompletion == ENodeCompletion.Completed)
		{
			nodeCompleteInfo.TimesCompleted++;
			this.PrimaryObjectiveComplete = true;
		}
		if (secondarycompletion)
		{
			this.SecondaryObjectiveComplete = true;
		}
	}


	protected NodeSuitCompletionInfo FindOrSetupNodeSuitCompletionInfoForNode(ESuitType suitType)
	{
		NodeSuitCompletionInfo nodeInfo = NodeSuitInfo.Find(delegate(NodeSuitCompletionInfo node) { return node.SuitType == suitType;});
		if (nodeInfo == null)
		{
			nodeInfo = new NodeSuitCompletionInfo();
			nodeInfo.SuitType = suitType;
			this.NodeSuitInfo.Add(nodeInfo);
		}
		return nodeInfo;
	}


	public MainframeNodeProgressionSaveData ShallowCopy()
	{
		// MemberwiseClone copies the list reference, so the copy and the original share one
		// NodeSuitInfo list.
		return (MainframeNodeProgressionSaveData)this.MemberwiseClone();
	}
}


public class NodeSuitCompletionInfo
{
	/// <summary>
	/// The suit is saved as its int value under this key; SuitType converts in both directions and
	/// is not serialized itself.
	/// </summary>
	[JsonName("nsci")]
	public int InternalSuitType;
	[JsonIgnore]
	public ESuitType SuitType {
		get 
		{
			return SuitTypeConverter.ConvertIntToSuitType(this.InternalSuitType);
		}
		set 
		{
			this.InternalSuitType = (int)value;
		}
	}

	[JsonName("comp")]
	public int TimesCompleted;
}
