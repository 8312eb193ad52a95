/*
 * Records gameplay statistics as named StatObjects in the inherited StatsToView container. Awake
 * caches three counters as direct references. Every other stat is looked up, or created on first
 * use, by name through AddOrIncrementStat, AddOrIncrementFloatStat or
 * AddStatOrSetIfGreaterThanExisting. Per-program usage is kept as a list of ProgramStatsContainer
 * objects inside one custom stat.
 */
using UnityEngine;
using System.Collections.Generic;

//a simple component for standard game stats
public class GameStandardStats : NewStatsSystemComponent
{
    /// <summary>
    /// The string value, not the constant's name, is the lookup key. Two constants holding the same
    /// string would therefore update one shared StatObject.
    /// </summary>
    public const string SN_Int_CursorMoveCounter = "STAT_Int_CursorMoveCounter";
    public const string SN_Int_ShapeMoveCounter = "STAT_Int_ShapeMoveCounter";
    public const string SN_Int_ComboCounter = "STAT_Int_ComboCounter";
    public const string SN_Int_ComboBreakChainCounter = "STAT_Int_ComboBreakChainCounter";
    public const string SN_Int_HighestComboDirectShapeCount = "STAT_Int_HighestComboDirectShapeCount";
    public const string SN_Int_HighestComboProximityShapeCount = "STAT_Int_HighestComboProximityShapeCount";
    public const string SN_Int_HighestComboBreakChainCount = "STAT_Int_HighestComboBreakChainCount";
    public const string SN_Int_DirectShapesBrokenInCombo = "STAT_Int_DirectShapesBrokenInCombo";
    public const string SN_Int_ProximityShapesBrokenInCombo = "STAT_Int_ProximityShapesBrokenInCombo";
    public const string SN_Int_ComboScoreCritCount = "STAT_Int_ComboScoreCritCount";

    public const string SN_Int_PlayerShapeDropSuccessCounter = "STAT_Int_PlayerShapeDropSuccessCounter";
    public const string SN_Int_PlayerShapesAddedCounter = "STAT_PlayerShapesAddedCounter";
    public const string SN_Int_PlayerGoodDropCounter = "STAT_PlayerGoodDropCounter";
    public const string SN_Int_PlayerBadDropCounter = "STAT_PlayerBadDropCounter";

    public const string SN_Int_TotalLivesLost = "STAT_TotalLivesLost";
    public const string SN_Int_RebootsPurchased = "STAT_RebootsPurchased";
    public const string SN_Int_MoneySpentOnReboots = "STAT_MoneySpentOnReboots";
    
    public const string SN_Custom_ProgramUsageStats = "STAT_Custom_ProgramUsageStats";
    public const string SN_Int_SingleUseProgramCount = "STAT_SingleUseProgramCount";
    public const string SN_Int_ShapesDestoyedByProgs = "STAT_ShapesDestoyedByProgs";
    public const string SN_Int_JuggEffectDoubleProgramActivationCount = "SN_Int_JuggEffectDoubleProgramActivationCount";

    /// <summary>
    /// Float stats accumulate through IncrementFloatValue, which also stores the truncated running
    /// sum in StatIntValue.
    /// </summary>
    public const string SN_Float_TimeEarnedFromCombos = "STAT_TimeEarnedFromCombos";
    public const string SN_Float_TimeComboAddedToDropTimer = "STAT_TimeComboAddedToDropTimer";
    public const string SN_Float_TimeComboRejectedFromDropTimer = "STAT_TimeComboRejectedFromDropTimer";

    /// <summary>
    /// These stay null until Awake runs, so the methods that use them must not be called before
    /// then.
    /// </summary>
    public StatObject STAT_Int_CursorMoveCounter;
    public StatObject STAT_Int_ShapeMoveCounter;
    public StatObject STAT_Int_ComboCounter;
    
    protected override void Awake()
    {
        base.Awake();
        
        // GetOrCreateStatObject returns the existing object or adds a new one. The cached
        // reference is therefore the same object that name-based calls with these keys would
        // reach.
        STAT_Int_CursorMoveCounter = StatsToView.GetOrCreateStatObject(SN_Int_CursorMoveCounter);
        STAT_Int_ShapeMoveCounter = StatsToView.GetOrCreateStatObject(SN_Int_ShapeMoveCounter);
        STAT_Int_ComboCounter = StatsToView.GetOrCreateStatObject(SN_Int_ComboCounter);
    }

    public void UpdateStatsForComboEnd(NotificationShatterComboCompleteArgs args, bool didScoreCrit)
    {
        STAT_Int_ComboCounter.IncrementIntValue (1);

        StatsToView.AddOrIncrementStat (SN_Int_ComboBreakChainCounter, args.BreakChainsInCombo);
        StatsToView.AddOrIncrementStat (SN_Int_DirectShapesBrokenInCombo, args.DirectShapesBroken);
        StatsToView.AddOrIncrementStat (SN_Int_ProximityShapesBrokenInCombo, args.ProximityShapesBroken);

        if (didScoreCrit)
        {
            StatsToView.AddOrIncrementStat(SN_Int_ComboScoreCritCount, 1);
        }

        // The stored value is replaced only when the new one is strictly greater. A stored 5 with
        // 5 broken stays 5; with 7 broken, both the int and float values become 7.
        StatsToView.AddStatOrSetIfGreaterThanExisting (SN_Int_HighestComboDirectShapeCount, args.DirectShapesBroken);
        StatsToView.AddStatOrSetIfGreaterThanExisting (SN_Int_HighestComboProximityShapeCount, args.ProximityShapesBroken);
        StatsToView.AddStatOrSetIfGreaterThanExisting (SN_Int_HighestComboBreakChainCount, args.BreakChainsInCombo);
    }

    public void PlayerCursorMoved()
    {
        STAT_Int_CursorMoveCounter.IncrementIntValue(1);
    }

    /// <summary>
    /// A successful grab move also counts as a cursor move. For example, 3 plain moves and 2 grab
    /// moves leave the cursor counter at 5 and the shape counter at 2.
    /// </summary>
    public void ShapePlayerGrabMoveSuccess()
    {
        STAT_Int_CursorMoveCounter.IncrementIntValue(1);
        STAT_Int_ShapeMoveCounter.IncrementIntValue(1);
    }

    public void PlayerAddedShapeToBoard(int numShapesAdded)
    {
        // One counter counts calls and the other sums shapes. Two calls adding 1 and then 2 shapes
        // give 2 and 3.
        StatsToView.AddOrIncrementStat(SN_Int_PlayerShapeDropSuccessCounter, 1);
        StatsToView.AddOrIncrementStat(SN_Int_PlayerShapesAddedCounter, numShapesAdded);
    }

    public void IncrementTotalLivesLost()
    {
        StatsToView.AddOrIncrementStat(SN_Int_TotalLivesLost, 1);
    }

    public void IncrementProgramStats(EInventoryID progID, int shapesDestroyed, bool juggDoubleFire)
    {
        //per-program usage stats are kept in a custom stat object
        StatObject progUsageStat = StatsToView.GetOrCreateStatObject(SN_Custom_ProgramUsageStats);

        // The list is created on the first program use. The cast below expects this stat's custom
        // object to be a List<ProgramStatsContainer> and throws if anything else was stored under
        // this name.
        if(progUsageStat.CustomStatObject == null)
        {
            progUsageStat.CustomStatObject = new List<ProgramStatsContainer>();
        }

        List<ProgramStatsContainer> progStatsList = (List<ProgramStatsContainer>)progUsageStat.CustomStatObject;
        // This is a linear search by ProgramID. A new container is added only when none matches,
        // so each program ID has at most one container.
        ProgramStatsContainer progStats = progStatsList.Find(progStat => progStat.ProgramID == progID);

        if(progStats == null)
        {
            progStats = new ProgramStatsContainer(progID);
            progStatsList.Add(progStats);
        }

        progStats.IncrementProgramStats(shapesDestroyed, juggDoubleFire);

        // These totals cover every program, whatever its ID.
        StatsToView.AddOrIncrementStat(SN_Int_SingleUseProgramCount, 1);
        StatsToView.AddOrIncrementStat(SN_Int_ShapesDestoyedByProgs, shapesDestroyed);

        if(juggDoubleFire)
        {
            StatsToView.AddOrIncrementStat(SN_Int_JuggEffectDoubleProgramActivationCount, 1);
        }
    }

    public void IncrementDropTimerTimeAddStats(float timeEarned, float timeAddedToTimer, float timeRejectedFromTimer)
    {
        // Each amount is added on its own. For example, earning 1.5 and then 1.7 leaves a float of
        // 3.2 and an int of 3.
        StatsToView.AddOrIncrementFloatStat(SN_Float_TimeEarnedFromCombos, timeEarned);
        StatsToView.AddOrIncrementFloatStat(SN_Float_TimeComboAddedToDropTimer, timeAddedToTimer);
        StatsToView.AddOrIncrementFloatStat(SN_Float_TimeComboRejectedFromDropTimer, timeRejectedFromTimer);
    }

    public void IncrementRebootPurchasedStats(int playerRebootCost)
    {
        // The reboot count grows by one per call, and the money stat sums each reboot cost.
        StatsToView.AddOrIncrementStat(SN_Int_RebootsPurchased, 1);
        StatsToView.AddOrIncrementStat(SN_Int_MoneySpentOnReboots, playerRebootCost);
    }

    public void IncrementPlayerShapeDropWasGoodStats(bool goodDrop)
    {
        // Each call increments exactly one of the two counters, so good plus bad equals the number
        // of calls.
        if(goodDrop)
        {
            StatsToView.AddOrIncrementStat(SN_Int_PlayerGoodDropCounter, 1);
        }
        else
        {
            StatsToView.AddOrIncrementStat(SN_Int_PlayerBadDropCounter, 1);
        }
    }
}
