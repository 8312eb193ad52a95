/*
 * Holds one mainframe node's static data as a serializable record, and adds extension methods that
 * check its identity and read its unlock conditions. The extensions accept a null container and
 * then return false or null instead of throwing.
 */
using System;
using UnityEngine;

/// <summary>
/// Container class to hold all static level data for playing a node
/// </summary>
[System.Serializable]
public class NodeDataContainer
{
    //NodeID
    public EMainframeID MainframeID;
    /// <summary>
    /// Integer views of the enum IDs; the setters cast back, so an integer with no matching enum
    /// member is stored as a raw number.
    /// </summary>
    public int MainframeAsIntID { get { return (int)MainframeID; } protected set { MainframeID = (EMainframeID)value; } }
    public ENodeID NodeID;
    public int NodeAsIntID { get { return (int)NodeID; } protected set { NodeID = (ENodeID)value; } }
    public EMainframeNodeType NodeType;

    //NodeDisplayInfo
    public string NodeDisplayName = string.Empty;
    public EBossType EnemyCharacterTypeToShow;

    //NodeObjectiveInfo
    public bool HasSecondaryObjective;
    public string SecondaryObjectiveDescription = string.Empty;

    //Locking and Unlocking
    public string NodeLockedDesription = string.Empty;
    public string NodeUnlockedPrimaryObjIncompleteDescription = string.Empty;
    public string NodeUnlockedPrimaryObjCompleteDescription = string.Empty;
    public NodeUnlockConditions UnlockConditions = new NodeUnlockConditions();

    //Story mode stuff
    public bool HasPreStartStory;
    public EStoryDisplayId PreStartStory;
    public bool HasNodeBeatenStory;
    public EStoryDisplayId NodeBeatenStory;
    public int CompletionMoneyRewardFirstTime;
    public int CompletionXpRewardFirstTime;
    public int CompletionMoneyRewardRecurring;
    public int CompletionXpRewardRecurring;
    public int TotalMoneyRewardMax;
    public int TotalXpRewardMax;

    //Rebooting
    public int BaseRebootCost;

    public GameSettingsStandard GameSettings;
}

public static class NodeDataContainerExtension
{
    /// <summary>
    /// A node counts as valid only with a non-null container, mainframe and node IDs other than
    /// Invalid, and a node type other than None.
    /// </summary>
    public static bool IsValid(this NodeDataContainer ndc)
    {
        bool wasvalid = false;
        if (ndc != null && ndc.MainframeID != EMainframeID.Invalid && ndc.NodeID != ENodeID.Invalid
            && ndc.NodeType != EMainframeNodeType.None)
        {
            wasvalid = true;
        }
        return wasvalid;
    }

    /// <summary>
    /// True only when the container, its conditions and the nested list all exist and the list
    /// holds at least one entry.
    /// </summary>
    public static bool HasNodeCompletedUnlockCondition(this NodeDataContainer ndc)
    {
        bool conditionexists = false;
        if (ndc != null && ndc.UnlockConditions != null && ndc.UnlockConditions.NodeCompletedConditions != null
            && ndc.UnlockConditions.NodeCompletedConditions.Count > 0)
        {
            conditionexists = true;
        }
        return conditionexists;
    }

    public static bool HasMoneyPaidUnlockCondition(this NodeDataContainer ndc)
    {
        bool conditionexists = false;
        if (ndc != null && ndc.UnlockConditions != null && ndc.UnlockConditions.MoneyPaidConditions != null
            && ndc.UnlockConditions.MoneyPaidConditions.Count > 0)
        {
            conditionexists = true;
        }
        return conditionexists;
    }

    /// <summary>
    /// Returns only the first entry of the list; null means no container, no list or an empty list.
    /// </summary>
    public static UnlockCondition_NodeCompleted GetFirstNodeCompletedCondition(this NodeDataContainer ndc)
    {
        UnlockCondition_NodeCompleted condition = null;
        if (ndc != null && ndc.UnlockConditions != null && ndc.UnlockConditions.NodeCompletedConditions != null
            && ndc.UnlockConditions.NodeCompletedConditions.Count > 0)
        {
            condition = ndc.UnlockConditions.NodeCompletedConditions[0];
        }
        return condition;
    }

    public static UnlockCondition_MoneyPaid GetFirstMoneyPaidCondition(this NodeDataContainer ndc)
    {
        UnlockCondition_MoneyPaid condition = null;
        if (ndc != null && ndc.UnlockConditions != null && ndc.UnlockConditions.MoneyPaidConditions != null
            && ndc.UnlockConditions.MoneyPaidConditions.Count > 0)
        {
            condition = ndc.UnlockConditions.MoneyPaidConditions[0];
        }
        return condition;
    }
}
