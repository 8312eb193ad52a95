using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class MainframeCampaignSaveData 
{
	[JsonName("np")]
	public List<MainframeNodeProgressionSaveData> NodeProgression = new List<MainframeNodeProgressionSaveData>();


	/// <summary>
	/// ProfileSaveData calls these hooks after creating and after loading a profile; this component
	/// has nothing to do in them.
	/// </summary>
	public void PostFactoryCreation(ProfileSaveData owningPSD)
	{

	}
	public void PostLoadComplete(ProfileSaveData owningPSD)
	{

	}


	///
	/// For the given mainframe and node return out the specified completion data
	/// If none is found there is none there, and the node should be considered not completed
	public MainframeNodeProgressionSaveData GetProgressionData(int mainframeID, int nodeID)
	{
		MainframeNodeProgressionSaveData progressData = NodeProgression.Find(delegate(MainframeNodeProgressionSaveData data)
		{
			return (data.MainframeID == mainframeID && data.NodeID == nodeID);
		});

		return progressData;
	}


	public MainframeNodeProgressionSaveData GetOrCreateProgressionData(int mainframeID, int nodeID)
	{
		// This adds an entry only when none matches the mainframe and node pair, so it never adds
		// a duplicate itself. The first match wins.
		MainframeNodeProgressionSaveData progressData = NodeProgression.Find(delegate(MainframeNodeProgressionSaveData data)
		{
			return (data.MainframeID == mainframeID && data.NodeID == nodeID);
		});

		if (progressData == null)
		{
			progressData = new MainframeNodeProgressionSaveData(mainframeID, nodeID);
			NodeProgression.Add(progressData);
			// The new entry is already in NodeProgression, so it is saved with the profile.
			Debug.Log("new mainframe completion info saved for mainframe " + mainframeID + " node " + nodeID);
		}

		return progressData;
	}
}
