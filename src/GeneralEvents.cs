using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Notification name keys. Posters and listeners match on the string value, which for some fields
/// differs from the field name.
/// </summary>
public class GeneralEvents
{
    //player action events
    public static readonly string Notification_PlayerShapeDropNoCombo = "Notification_PlayerShapeDropNoCombo";
    public static readonly string Notification_PlayerShapeDropComboTrigger = "Notification_PlayerShapeDropComboTrigger";
    public static readonly string Notification_PlayerShapeDropUnavailable = "Notification_PlayerShapeDropUnavailable";

    public static readonly string Notification_GamePaused = "Notification_GamePaused";
    public static readonly string Notification_GameUnpaused = "Notification_GameUnpaused";

    /// <summary>
    /// The value drops the "Game" found in the field name, so refer to the field rather than
    /// building the string.
    /// </summary>
    public static readonly string Notification_GameWinConditionDetected = "Notification_WinConditionDetected";
    public static readonly string Notification_PreEndGameWithWin = "Notification_PreEndGameWithWin";
    public static readonly string Notification_EndGameWithWin = "Notification_EndGameWithWin";
    public static readonly string Notification_EndGameWithLoss = "Notification_EndGameWithLoss";

    public static readonly string Notification_PlayerLifeCountZero = "Notification_PlayerLifeCountZero";
    public static readonly string Notification_PlayerRegeneratedLifeFromSuitEffect = "Notification_PlayerRegeneratedLifeFromSuitEffect";
    public static readonly string Notification_SuitEffect_ShapeDoubleDrop = "Notification_SuitEffect_ShapeDoubleDrop";
    public static readonly string Notification_SuitEffect_StatusEffectResist = "Notification_SuitEffect_StatusEffectResist";
    public static readonly string Notification_SuitAttachment_DropTimerPaused = "Notification_SuitAttachment_DropTimerPaused";

    public static readonly string Notification_StatusEffectStarted = "Notification_StatusEffectStarted";
    public static readonly string Notification_StatusEffectEnded = "Notification_StatusEffectEnded";


    public static readonly string Notification_RebootPurchasedGameContinued = "Notification_RebootPurchasedGameContinued";

    //shape events
    public static readonly string Notification_ShapeBreakComboDirect = "Notification_ShapeBreakComboDirect";
    public static readonly string Notification_ShapeBreakCompleteElectricSpark = "Notification_ShapeBreakCompleteElectricSpark";

    //drop timer events
    public static readonly string Notification_ShapeDropTimerDangerous = "Notification_ShapeDropTimerDangerous";
    public static readonly string Notification_ShapeDropTimerCritical = "Notification_ShapeDropTimerCritical";
    public static readonly string Notification_ShapeDropTimerExpired = "Notification_ShapeDropTimerExpired";
    public static readonly string Notification_ShapeDropTimerAddedTime = "Notification_ShapeDropTimerAddedTime";

    //general player action events
    public static readonly string Notification_CursorMoved = "Notification_CursorMoved";
    public static readonly string Notification_ShapeGrabMoveSuccess = "Notification_ShapeGrabMoveSuccess";
    public static readonly string Notification_ShapeGrabMoveBlocked = "Notification_ShapeGrabMoveBlocked";

    public static readonly string Notification_BoardCreated = "Notification_BoardCreated";

    public static readonly string Notification_ProgramActivated = "Notification_ProgramActivated";

    public static readonly string Notification_ShatterComboComplete = "Notification_ShatterComboComplete";

    public static readonly string Notification_SuitTypeUnlockedGuardian = "Notification_SuitTypeUnlockedGuardian";
    public static readonly string Notification_SuitTypeUnlockedJuggernaut = "Notification_SuitTypeUnlockedJuggernaut";

    public static readonly string Notification_SuitTypeLeveledUp = "Notification_SuitTypeLeveledUp";

    //board notifications
    public static readonly string Notification_RequestShapeOcclusionRecalcSlow = "Notification_RequestShapeOcclusionRecalcSlow";
    public static readonly string Notification_RequestShapeOcclusionRecalcFast = "Notification_RequestShapeOcclusionRecalcFast";

    public static readonly string Notification_ToggleTouchSwipeMovementInvert = "Notification_ToggleTouchSwipeMovementInvert";

    public static readonly string Notification_EnteredAlertLevelYellow = "Notification_EnteredAlertLevelYellow";
    public static readonly string Notification_EnteredAlertLevelRed = "Notification_EnteredAlertLevelRed";
}





//notification boardcreated args
public class EventArgsBoardCreated : NMEventArgs
{
    /// <summary>
    /// The board is held by reference, so listeners see its state when they read it, not as it was
    /// when the event was raised.
    /// </summary>
    public GameBoard NewBoard;
    public EventArgsBoardCreated(GameBoard newBoard)
    {
        NewBoard = newBoard;
    }
}

public class NotificationShatterComboDirectShapeBreakArgs : NMEventArgs
{
    //some items to expand on in the future, as we perhaps get our hands dirty with some more complex combo mechanics
    //shape breaks originating from a DIRECT user or board action
    public readonly int DirectShapesBrokenThisBreak;

    //shape breaks orginating from a board action, other than through that action's direct effect
    //ex: A break of shapes by instigating shape/burst/etc. forward to adjacent or proximity shapes
    public readonly int ProximityShapesBrokenThisBreak;

    //total number of direct shapes that have been broken in the combo
    public readonly int DirectShapesBrokenInComboSoFar;

    //total number of proximity shapes that have been broken in the combo
    public readonly int ProximityShapesBrokenInComboSoFar;

    /// <summary>
    /// Example: after a first break of 3 direct shapes, a break of 2 direct and 1 proximity shape
    /// would carry 2, 1, 5, 1.
    /// </summary>
    public NotificationShatterComboDirectShapeBreakArgs(int directBrokenThisBreak, int proximityBrokenThisBreak, 
        int directBrokenInComboSoFar, int proximityBrokenInComboSoFar)
    {
        DirectShapesBrokenThisBreak = directBrokenThisBreak;
        ProximityShapesBrokenThisBreak = proximityBrokenThisBreak;
        DirectShapesBrokenInComboSoFar = directBrokenInComboSoFar;
        ProximityShapesBrokenInComboSoFar = proximityBrokenInComboSoFar;
    }
}

/// <summary>
/// Sent once a combo finishes. GameStandardStats.UpdateStatsForComboEnd reads the shape and chain
/// counts from it.
/// </summary>
public class NotificationShatterComboCompleteArgs : NMEventArgs
{
    //total number of direct shapes that were broken in the combo
    public readonly int DirectShapesBroken;

    //total number of proximity shapes that were broken in the combo
    public readonly int ProximityShapesBroken;

    //the amount of points that the direct shatter contributed to the combo
    public readonly int DirectShapesPointValue;

    //the amount of points that shapes broken by proximity contributed to the combo
    public readonly int ProximityShapesPointValue;

    //the total number of chains broken within the combo
    public readonly int BreakChainsInCombo;

    //modifier factor for combo point calculations
    public readonly float ScoreMultiplierFactorFromShapes = 1.0f;

    public NotificationShatterComboCompleteArgs(int totalDirectShapesBroken, int proximityShapesBroken, int directShapesPointValue, int proximityShapesPointValue, int breakChainsInCombo, float scoreMultiplierFactorFromShapes)
    {
        DirectShapesBroken = totalDirectShapesBroken;
        ProximityShapesBroken = proximityShapesBroken;
        DirectShapesPointValue = directShapesPointValue;
        ProximityShapesPointValue = proximityShapesPointValue;
        BreakChainsInCombo = breakChainsInCombo;

        // This is the only constructor and it always sets the factor, so the 1.0 initializer never
        // shows through.
        ScoreMultiplierFactorFromShapes = scoreMultiplierFactorFromShapes;
    }
}

public class NotificationSuitTypeLeveledUpArgs : NMEventArgs
{
    public readonly ESuitType SuitTypeLeveledUp;
    /// <summary>
    /// Levels are uint, so subtracting old from new wraps to a huge value if the new level is
    /// lower. Example: old 2, new 3 gives 1.
    /// </summary>
    public readonly uint SuitTypeOldLevel;
    public readonly uint SuitTypeNewLevel;

    public NotificationSuitTypeLeveledUpArgs(ESuitType suitType, uint suitOldLevel, uint suitNewLevel)
    {
        SuitTypeLeveledUp = suitType;
        SuitTypeOldLevel = suitOldLevel;
        SuitTypeNewLevel = suitNewLevel;
    }
}

public class NotificationEndGameWithWinArgs : NMEventArgs
{
    /// <summary>
    /// The list is shared by reference, not copied. A listener that changes it changes it for every
    /// other listener and for the sender.
    /// </summary>
    public List<RewardAndUnlockTranscript> RewardTranscript;

    public NotificationEndGameWithWinArgs(List<RewardAndUnlockTranscript> rewardTranscript)
    {
        RewardTranscript = rewardTranscript;
    }
}

public class NotificationShapeDropTimerAddedTimeEventArgs : NMEventArgs
{
    //this is the extra time that a supplier of this notification wanted to add
    public readonly float DesiredExtraTimeToAdd;

    //extra time ACTUALLY added to the drop timer, after implementation of relevant caps
    public readonly float ActualExtraTimeAdded;

    //extra time added by the source of this notification, that was rejected because the cap was reached
    public readonly float RejectedTime;

    //our timer time BEFORE the add was successfully performed
    public readonly float PreAddTimerTime;

    //we timer AFTER the add was successfully performed
    public readonly float PostAddTimerTime;

    /// <summary>
    /// All five values are stored as passed. Example: a desired add of 5 with room for 3 gives
    /// actual 3 and rejected 2, and a timer at 4 then reads 7.
    /// </summary>
    public NotificationShapeDropTimerAddedTimeEventArgs(float desiredTimeToAdd, float actualTimeAdded, float timeRejectedFromAdd,
                                                        float oldTimerTime, float newTimerTime)
    {
        DesiredExtraTimeToAdd = desiredTimeToAdd;
        ActualExtraTimeAdded = actualTimeAdded;
        RejectedTime = timeRejectedFromAdd;

        PreAddTimerTime = oldTimerTime;
        PostAddTimerTime = newTimerTime;
    }
}

public class NotificationToggleTouchSwipeMovementInvert : NMEventArgs
{
    //whether or not the touch swipe movement invert setting is enabled
    public readonly bool NewTouchSwipeMovementInvertEnabled;

    public NotificationToggleTouchSwipeMovementInvert(bool invertenabled)
    {
        NewTouchSwipeMovementInvertEnabled = invertenabled;
    }
}

public class NotificationSuitEffectShapeDoubleDropArgs : NMEventArgs
{
    public readonly EShapeClassType ShapeClassType;
    public readonly EShapeLayoutType ShapeLayoutType;

    /// <summary>
    /// With a null shape, a warning is logged and both type fields keep their enum default. Being
    /// readonly, they cannot be set after construction.
    /// </summary>
    public NotificationSuitEffectShapeDoubleDropArgs(GameShape doubleDropShape)
    {
        if (doubleDropShape != null)
        {
            ShapeClassType = doubleDropShape.GetShapeClassType();
            ShapeLayoutType = doubleDropShape.GetShapeLayoutType();
        }
        else
        {
            UnityEngine.Debug.LogWarning("NotificationShapeDoubleDropArgs given a null shape");
        }
    }
}

/// <summary>
/// The resist, started and ended args carry the same pairing of effect and alert level.
/// </summary>
public class NotificationSuitEffectStatusEffectResistArgs : NMEventArgs
{
    //the status effect that was resisted
    public readonly StatusEffectDefinitionBase_PeriodicActive ResistedEffect;
    public readonly EAlertLevel AlertLevel;

    public NotificationSuitEffectStatusEffectResistArgs(StatusEffectDefinitionBase_PeriodicActive resistedeffect, EAlertLevel alertLevel)
    {
        ResistedEffect = resistedeffect;
        AlertLevel = alertLevel;
    }
}

public class NotificationStatusEffectStartedArgs : NMEventArgs
{
    public readonly StatusEffectDefinitionBase_PeriodicActive StatusEffect;
    public readonly EAlertLevel AlertLevel;

    public NotificationStatusEffectStartedArgs(StatusEffectDefinitionBase_PeriodicActive resistedeffect, EAlertLevel alertLevel)
    {
        StatusEffect = resistedeffect;
        AlertLevel = alertLevel;
    }
}

public class NotificationStatusEffectEndedArgs : NMEventArgs
{
    public readonly StatusEffectDefinitionBase_PeriodicActive StatusEffect;
    public readonly EAlertLevel AlertLevel;

    public NotificationStatusEffectEndedArgs(StatusEffectDefinitionBase_PeriodicActive resistedeffect, EAlertLevel alertLevel)
    {
        StatusEffect = resistedeffect;
        AlertLevel = alertLevel;
    }
}

/// <summary>
/// Carries the same program id and Juggernaut double-fire flag that
/// GameStandardStats.IncrementProgramStats takes.
/// </summary>
public class NotificationProgramActivatedArgs : NMEventArgs
{
    //the program that was activated
    public readonly EInventoryID ProgID;

    //whether or not the program fired for effect duplication through juggernaut suit
    public readonly bool JuggernautSuitEffectDoubleProgramFire;

    //BoardControllerPrototype.BlowUpShapesSummary retain trace amount of blow up summary information in case desired
    public readonly BoardControllerPrototype.BlowUpShapesSummary ProgUseSummary;

    public NotificationProgramActivatedArgs(EInventoryID progID, bool juggernautSuitEffectDoubleFire, BoardControllerPrototype.BlowUpShapesSummary summary)
    {
        ProgID = progID;
        JuggernautSuitEffectDoubleProgramFire = juggernautSuitEffectDoubleFire;
        ProgUseSummary = summary;
    }
}

public class NotificationSuitAttachmentDropTimerPausedArgs : NMEventArgs
{
    //the amount of time that the drop timer will be frozen for, in seconds
    public readonly float TimeDropTimerWillBePaused;

    /// <summary>
    /// The duration is in seconds and stored as given; zero or negative values are not filtered
    /// here.
    /// </summary>
    public NotificationSuitAttachmentDropTimerPausedArgs(float pauseTime)
    {
        TimeDropTimerWillBePaused = pauseTime;
    }
}



/// <summary>
/// Score event names. The PlayerMoveBreak value differs from its field name, so match on the field.
/// </summary>
public class ScoreEvents
{
    public static System.String ScoreEvent_PlayerMoveBreak = "ScoreEvent_PlayerMoveEncroachmentBreaks";
    public static System.String ScoreEvent_ShatterComboComplete = "ScoreEvent_ShatterComboComplete";

    public static System.String ScoreEvent_HACK_ElectricBurst = "ScoreEvent_HACK_ElectricBurst";
}

/// <summary>
/// The point value is a plain public field, so any listener can change it after the event is
/// raised.
/// </summary>
public class ScoreEventElectricBurstPoints : NMEventArgs
{
    public Int32 PointValue;

    public ScoreEventElectricBurstPoints(System.Int32 points)
    {
        PointValue = points;
    }
}

public class ScoreEventPlayerMoveBreakPoints : NMEventArgs
{
    public Int32 PointValue;

    public ScoreEventPlayerMoveBreakPoints(System.Int32 points)
    {
        PointValue = points;
    }
}

public class ScoreEventShatterComboCompleteArgs : NMEventArgs
{
    //the total point value generated by the combo
    public readonly int TotalPointValue;

    //whether or not the score for the combo resulted in a crit
    public readonly bool ComboCrit;

    //the shatter combo complete args, if the caller needs further access to the data within
    public readonly NotificationShatterComboCompleteArgs ComboCompleteArgs;

    /// <summary>
    /// Keeps the full combo args by reference, giving listeners the shape and point counts without
    /// a second notification.
    /// </summary>
    public ScoreEventShatterComboCompleteArgs(int totalPointValue, bool didComboScoreCrit, 
        NotificationShatterComboCompleteArgs comboCompleteArgs)
    {
        TotalPointValue = totalPointValue;
        ComboCrit = didComboScoreCrit;

        ComboCompleteArgs = comboCompleteArgs;
    }
}



/// <summary>
/// The Refreshed field's value is StatusEffectEvent_TimeRefreshed, so match on the field, not a
/// string built from its name.
/// </summary>
public class StatusEffectEvents
{
    public static System.String StatusEffectEvent_Added = "StatusEffectEvent_Added";
    public static System.String StatusEffectEvent_Removed = "StatusEffectEvent_Removed";
    public static System.String StatusEffectEvent_Refreshed = "StatusEffectEvent_TimeRefreshed";
    public static System.String StatusEffectEvent_HigherLevelApplied = "StatusEffectEvent_HigherLevelApplied";
}

public class StatusEffectEventAddedArgs : NMEventArgs
{
    public EStatusEffectType StatusEffectType;
    public Int32 Level;
    public float StatusDuration;

    public StatusEffectEventAddedArgs(EStatusEffectType inType, Int32 level, float inDuration)
    {
        StatusEffectType = inType;
        Level = level;
        StatusDuration = inDuration;
    }
}

public class StatusEffectEventRemovedArgs : NMEventArgs
{
    public EStatusEffectType StatusEffectType;
    public Int32 Level;

    public StatusEffectEventRemovedArgs(EStatusEffectType inType, Int32 level)
    {
        StatusEffectType = inType;
        Level = level;
    }
}

public class StatusEffectEventRefreshedArgs : NMEventArgs
{
    public EStatusEffectType StatusEffectType;
    public Int32 Level;
    public float StatusDuration;

    public StatusEffectEventRefreshedArgs(EStatusEffectType inType, Int32 level, float inDuration)
    {
        StatusEffectType = inType;
        Level = level;
        StatusDuration = inDuration;
    }
}

public class StatusEffectEventHigherLevelAppliedArgs : NMEventArgs
{
    public EStatusEffectType StatusEffectType;
    public float StatusDuration;
    public Int32 OldLevel;
    public Int32 NewLevel;

    /// <summary>
    /// Mind the argument order: here duration comes before the levels, while the added and
    /// refreshed args take it after the level.
    /// </summary>
    public StatusEffectEventHigherLevelAppliedArgs(EStatusEffectType inType, float inDuration, Int32 oldLevel, Int32 newLevel)
    {
        StatusEffectType = inType;
        StatusDuration = inDuration;
        OldLevel = oldLevel;
        NewLevel = newLevel;
    }
}



//component giving us the ability to reference prefabs for bosses by type
//let the ui system load this prefab from resources dynamically for specified badgless boss types
//or, reference a custom prefab directly
public class BossPrefabReferenceHolder : CoreMonoBehaviour
{
    /// <summary>
    /// Entries are edited in the inspector, and null entries are skipped during lookup.
    /// </summary>
    public List<BossPrefabRefContainer> BossPrefabHolderList = new List<BossPrefabRefContainer>();

    /// <summary>
    /// Returns true when any entry for the type has a direct prefab or a load string, even if
    /// loading then yields null, so callers must also null-check bossPrefab. The flag only controls
    /// logging.
    /// </summary>
    public bool GetBossPrefabForBossType(EBossType bossType, out GameObject bossPrefab, bool checkResultAndLogErrors)
    {
        bool foundStaticData = false;
        bossPrefab = null;
        bool wasAFallback = false;

        // There is no break, so every matching entry is visited and a later match overwrites the
        // prefab from an earlier one.
        foreach (var bossPrefabContainer in BossPrefabHolderList)
        {
            // An entry with neither a prefab nor a string changes nothing and leaves any earlier
            // match in place.
            if (bossPrefabContainer != null && bossPrefabContainer.BossIdentifier == bossType)
            {
                //default to report the found game object prefab, if its specified
                if (bossPrefabContainer.DirectPrefab != null)
                {
                    bossPrefab = bossPrefabContainer.DirectPrefab;
                    foundStaticData = true;
                }
                //otherwise, load it by string
                else if (!String.IsNullOrEmpty(bossPrefabContainer.PrefabString))
                {
                    wasAFallback = true;
                    // Used only when no direct prefab is set. Resources.Load takes a path relative
                    // to a Resources folder and returns null if nothing is found there.
                    bossPrefab = Resources.Load<GameObject>(bossPrefabContainer.PrefabString);
                    foundStaticData = true;
                }
            }
        }

        if (checkResultAndLogErrors)
        {
            if (bossType == EBossType.None)
            {
                Debug.LogError("GetBossPrefabForMenu - Ran query against boss type none");
            }

            if (!foundStaticData)
            {
                Debug.LogError("GetBossPrefabForMenu - Unable to find boss prefab for boss type:" + bossType);
            }

            // Reached only when a load string returned null, because a chosen direct prefab is
            // never null. The fallback check below logs for the same case.
            if (foundStaticData && bossPrefab == null)
            {
                Debug.LogError("GetBossPrefabForMenu - Found entry for boss type:" + bossType + " but no boss prefab was specified for the entry");
            }

            if (wasAFallback && bossPrefab == null)
            {
                Debug.LogError("GetBossPrefabForMenu - Failed to load boss prefab string for boss type:" + bossType);
            }
        }
        return foundStaticData;
    }

    /// <summary>
    /// Serializable so Unity shows and saves these entries inside the component's list.
    /// </summary>
    [System.Serializable]
    public class BossPrefabRefContainer
    {
        public EBossType BossIdentifier;
        public GameObject DirectPrefab;
        
        /// <summary>
        /// Empty by default; an empty or null string means the entry has no Resources fallback.
        /// </summary>
        public string PrefabString = string.Empty;
    }
}
