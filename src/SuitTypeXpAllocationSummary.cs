//20150727: A class that can hold information about leveling and how much XP got applied once it's hit a level.
// exists to form a cohesive picture for logging and for adding to reward manager unlock transcript.

using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// Collects the result of applying XP to one suit: requested and applied totals, the level before
/// and after, and one per-level entry for each level touched. The constructor sets only the suit
/// and the requested XP; other fields keep their defaults until set from outside.
/// </summary>
public class SuitTypeXpAllocationSummary
{

	public int TotalXpToApply = 0;
	public int TotalXpAppliedToSuit = 0;

	public ESuitType SuitToApply;
	/// <summary>
	/// Both levels start at SuitContants.SuitLevelInvalid, so an unfilled summary prints that value
	/// rather than level 0.
	/// </summary>
	public uint InitialSuitLevel = SuitContants.SuitLevelInvalid;
	public uint EndingSuitLevel = SuitContants.SuitLevelInvalid;
	/// <summary>
	/// Read by the social messages and the presentation filter to decide whether an XP record is
	/// shown at all.
	/// </summary>
	public bool SuitTypeLeveledUp = false;


	public List<SuitTypePerLevelXpAllocation> PerLevelAllocation = new List<SuitTypePerLevelXpAllocation>();



	public SuitTypeXpAllocationSummary( ESuitType suit, int xpToApply )
	{
		SuitToApply = suit;
		TotalXpToApply = xpToApply;
	}


	/// <summary>
	/// Writes the PrintSummary header on one line, then each per-level entry on its own line after
	/// an arrow; PrintVarInfo embeds this text.
	/// </summary>
	public string GetInfoString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat( "TotalXpToApply:{0} TotalXpAppliedToSuit:{1} suit:{2} startlevel:{3} endlevel:{4} suitleveled:{5}",
		                TotalXpToApply, TotalXpAppliedToSuit, SuitToApply, InitialSuitLevel, EndingSuitLevel, SuitTypeLeveledUp );

		foreach( SuitTypePerLevelXpAllocation perLvlAlloc in PerLevelAllocation )
		{
			sb.AppendLine();
			string perLevelAlloc = perLvlAlloc.GetInfoString();
			sb.AppendFormat ("-----> {0}", perLevelAlloc);
		}
		
		return sb.ToString();
	}


	/// <summary>
	/// Logs the same content as GetInfoString, but as one Debug.Log call per line.
	/// </summary>
	public void PrintSummary()
	{
		Debug.Log ( string.Format( "TotalXpToApply:{0} TotalXpAppliedToSuit:{1} suit:{2} startlevel:{3} endlevel:{4} suitleveled:{5}",
		                TotalXpToApply, TotalXpAppliedToSuit, SuitToApply, InitialSuitLevel, EndingSuitLevel, SuitTypeLeveledUp ) );
		
		foreach( SuitTypePerLevelXpAllocation perLvlAlloc in PerLevelAllocation )
		{
			string perLevelAlloc = perLvlAlloc.GetInfoString();
			Debug.Log( "-----> " + perLevelAlloc );
		}
	}

}

[System.Serializable]
public struct SuitTypePerLevelXpAllocation
{
	public uint SuitLevel;
	public int SuitLevelStartXp;
	public int SuitLevelEndXp;
	/// <summary>
	/// Holds the level's XP span on its own, which GetInfoString labels SSD_TotalXPForLevel.
	/// </summary>
	public int SuitLevelTotalXpRange;
	public int XpAppliedInSuitLevel;
	public bool ReachedNextSuitLevel;

	/// <summary>
	/// In the argument order, applied XP comes before the level's total range, unlike the field
	/// order.
	/// </summary>
	public SuitTypePerLevelXpAllocation( uint level, int startXp, int endXp, int XpApplied, int levelTotalXpRange, bool hitNextLevel )
	{
		SuitLevel = level;
		SuitLevelStartXp = startXp;
		SuitLevelEndXp = endXp;
		SuitLevelTotalXpRange = levelTotalXpRange;
		XpAppliedInSuitLevel = XpApplied;
		ReachedNextSuitLevel = hitNextLevel;
	}

	public string GetInfoString()
	{
		string info = string.Format ( "level:{0} startXP:{1} endXP:{2} appliedXP:{3} SSD_TotalXPForLevel:{4} reachedNewLevel:{5}",
		                SuitLevel, SuitLevelStartXp, SuitLevelEndXp, XpAppliedInSuitLevel, SuitLevelTotalXpRange, ReachedNextSuitLevel );
		return info;
	}
}
