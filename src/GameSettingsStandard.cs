/*
 * Holds the serializable settings, results and counters for one standard game.
 * GameSettingsStandard carries the tunable rates: money and experience per fixed number of shapes,
 * the drop timer's base time and per-shape addition, the reboot cost and the exposed-core fraction
 * for the hack win. PlayerGameStandardResults and StatsAndCountersContainer hold running totals.
 * StatsAndCountersContainer routes each program use into a per-program ProgramStatsContainer that
 * it creates on first use, and sums drop timer time in three separate totals.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

public enum EGameWinConditionType
{
	NoSpecificWinCondition,
	HackExposedCore,
	QuotaRequirement,
	EndlessDefense,
	TimeLimitedDefense,
}





[System.Serializable]
public class GameSettingsStandard
{
	public EGameWinConditionHack HackWinConditionType;

	/// <summary>
	/// These two values are a pair: MoneyPerIncrement is granted per ShapesPerMoneyIncrement
	/// shapes, so the defaults give 1 money for every 5 shapes. The experience pair below works the
	/// same way.
	/// </summary>
	public int ShapesPerMoneyIncrement = 5;
	public int MoneyPerIncrement = 1;

	public int ShapesPerExperienceIncrement = 5;
	public int ExperiencePerIncrement = 1;

	public bool LoseLifeOnPlayerShapeDropNoCombo = true;

	public bool UseShapeDropTimer = true;
	public float ShapeDropTimerOverrideDefaultBaseTime = 30f;
	[Description("Amount of time to add to the shape drop timer for each shape in the combo")]
	public float ShapeDropTimerAdditionPerShapeShattered = 0.5f;

	public int RebootCost = 100;

	[Description("This should be between 0 and 1, otherwise horrific things happen")]
	public float HackExposedCoreToWinPct = 0.15f;
}

// Stores information about this gameplay instance's results (may want to store this longer if begin screen needs this info, attached a save file?)
[System.Serializable]
public class PlayerGameStandardResults
{
	public int PlayerTotalScore = 0;
	public int PlayerEarnedMoneyFromCombos = 0;
	public int PlayerEarnedExperienceFromCombos = 0;
}




//Used as part of a collection to log what programs were used this game and the resulting stats that
//where gained from using them
[System.Serializable]
public class ProgramStatsContainer
{
	public EInventoryID ProgramID;
	public int NumTimesUsed;
	public int ShapesDestroyed;
	public int JuggernautSuitDoubleFireCount;

	/// <summary>
	/// Only the ID is set here; the counters start at zero and are raised by IncrementProgramStats.
	/// </summary>
	public ProgramStatsContainer(EInventoryID progID)
	{
		ProgramID = progID;
	}

	/// <summary>
	/// Each call counts as one use. NumTimesUsed rises by exactly one whatever shapesDestroyed is,
	/// and the double fire count rises only when juggDoubleFire is set.
	/// </summary>
	public void IncrementProgramStats(int shapesDestroyed, bool juggDoubleFire)
	{
		NumTimesUsed++;
		ShapesDestroyed += shapesDestroyed;
		if(juggDoubleFire) { JuggernautSuitDoubleFireCount++; }
	}

}

[System.Serializable]
public class StatsAndCountersContainer
{
	public int STAT_CursorMoveCounter = 0;
	public int STAT_ShapeMoveCounter = 0;
	public int STAT_ComboCounter = 0;
	public int STAT_ComboBreakChainCounter = 0;
	public int STAT_HighestComboDirectShapeCount = 0;
	public int STAT_HighestComboProximityShapeCount = 0;
	public int STAT_HighestComboBreakChainCount = 0;
	public int STAT_DirectShapesBrokenInCombo = 0;
	public int STAT_ProximityShapesBrokenInCombo = 0;
	public int STAT_PlayerShapeDropSuccessCounter = 0;
	public int STAT_PlayerShapesAddedCounter = 0;
	public int STAT_PlayerGoodDropCounter = 0;
	public int STAT_PlayerBadDropCounter = 0;
	public int STAT_TotalLivesLost = 0;
	public int STAT_RebootsPurchased = 0;
	public int STAT_MoneySpentOnReboots = 0;
	public int STAT_SingleUseProgramCount = 0;
	public int STAT_ShapesDestoyedByProgs = 0;
	public float STAT_TimeEarnedFromCombos = 0f;
	public float STAT_TimeComboAddedToDropTimer = 0f;
	public float STAT_TimeComboRejectedFromDropTimer = 0f;

	/// <summary>
	/// This list holds at most one entry per program ID, in order of first use, because
	/// IncrementProgramStats looks for an entry before it adds one.
	/// </summary>
	public List<ProgramStatsContainer> ProgramUsageStats = new List<ProgramStatsContainer>();

	public void IncrementProgramStats(EInventoryID progID , int shapesDestroyed, bool juggDoubleFire)
	{
		//single use program
		bool isSingleUseProg = true;

		// This is a linear search by ID. On a miss, a fresh container is appended, so later calls
		// for the same ID update that entry instead of adding another.
		ProgramStatsContainer progStats = ProgramUsageStats.Find(progStat => progStat.ProgramID == progID);
		if(progStats == null)
		{
			progStats = new ProgramStatsContainer(progID);
			//add this new program to the list
			ProgramUsageStats.Add(progStats);
		}
		progStats.IncrementProgramStats(shapesDestroyed, juggDoubleFire);


		//Track how many single use programs were used vs shapes destroyed via single use program
		if(isSingleUseProg)
		{
			STAT_SingleUseProgramCount++;
			STAT_ShapesDestoyedByProgs += shapesDestroyed;
		}
	}

	/// <summary>
	/// Each amount goes into its own running total for the game, so the three totals grow
	/// independently of one another.
	/// </summary>
	public void IncrementDropTimerTimeAddStats(float timeEarned, float timeAddedToTimer, float timeRejectedFromTimer)
	{
		STAT_TimeEarnedFromCombos += timeEarned;
		STAT_TimeComboAddedToDropTimer += timeAddedToTimer;
		STAT_TimeComboRejectedFromDropTimer += timeRejectedFromTimer;
	}
}
