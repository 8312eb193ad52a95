/*
 * Defines serializable unlock requirements for a node. NodeUnlockConditions keeps node-completed
 * and money-paid conditions in two separate typed lists, both created empty, and each condition
 * type derives from the empty UnlockCondition base.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NodeUnlockConditions
{
    public List<UnlockCondition_NodeCompleted> NodeCompletedConditions = new List<UnlockCondition_NodeCompleted>();
    public List<UnlockCondition_MoneyPaid> MoneyPaidConditions = new List<UnlockCondition_MoneyPaid>();
}

[System.Serializable]
public abstract class UnlockCondition
{
}

[System.Serializable]
public class UnlockCondition_NodeCompleted : UnlockCondition
{
    public EMainframeID MainframeForNodeID;
    /// <summary>
    /// Integer access to the enum IDs; the protected setters let the int constructor below store
    /// values through a cast.
    /// </summary>
    public int MainframeForNodeAsIntID { get { return (int)MainframeForNodeID; } protected set { MainframeForNodeID = (EMainframeID)value; } }

    public ENodeID NodeThatMustBeCompletedID;
    public int NodeThatMustBeCompletedAsIntID { get { return (int)NodeThatMustBeCompletedID; } protected set { NodeThatMustBeCompletedID = (ENodeID)value; } }

    /// <summary>
    /// Goes through those setters, so for matching values it gives the same result as the enum
    /// overload.
    /// </summary>
    public UnlockCondition_NodeCompleted(int mainframeID, int completedNodeID)
    {
        MainframeForNodeAsIntID = mainframeID;
        NodeThatMustBeCompletedAsIntID = completedNodeID;
    }

    public UnlockCondition_NodeCompleted(EMainframeID mainframeID, ENodeID completedNodeID)
    {
        MainframeForNodeID = mainframeID;
        NodeThatMustBeCompletedID = completedNodeID;
    }
}

[System.Serializable]
public class UnlockCondition_NodeUnlocked : UnlockCondition
{
    public int NodeThatMustBeUnlockedID;

    public UnlockCondition_NodeUnlocked(int unlockedNodeID)
    {
        NodeThatMustBeUnlockedID = unlockedNodeID;
    }
}

[System.Serializable]
public class UnlockCondition_RewardPathUnlocked : UnlockCondition
{
    public int RewardPathID = -1;

    public UnlockCondition_RewardPathUnlocked(int rewardPath)
    {
        RewardPathID = rewardPath;
    }
}

[System.Serializable]
public class UnlockCondition_MoneyPaid : UnlockCondition
{
    /// <summary>
    /// With no constructor here, each new money condition starts at a cost of 200 until it is set.
    /// </summary>
    public int UnlockMoneyCost = 200;
}
