/*
 * Describes one mainframe node by its IDs, node type, alert settings and unlock conditions. The
 * conditions are copied from the constructor's list with null entries dropped. Two helpers scan
 * that list in order for reward-path unlock conditions: one reports whether any exists, and the
 * other returns the first one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainframeNodeStaticData
{
    public readonly int MainframeID;
    public readonly int NodeID;
    public readonly EMainframeNodeType MainframeNodeType;

    public AlertManagerSettings AlertSettings;

    public readonly List<UnlockCondition> UnlockConditions = new List<UnlockCondition>();

    public MainframeNodeStaticData(int mainframeID, 
                                int nodeID, 
                                EMainframeNodeType nodeType,
                                float defaultShapeDropTimerBaseTime,
                                float shapeDropTimerPerShapeTimeAddition,
                                int completionMoneyFirst,
								int completionExperienceFirst,
								int completionMoneyRecurring,
								int completionExperienceRecurring,
								int rebootCost,
                                int shapesPerMoneyIncrement,
                                int moneyPerIncrement,
                                int totalMoneyCap,
                                int shapesPerExpIncrement,
                                int expPerIncrement,
                                int totalExpCap,
                                AlertManagerSettings alertsettings,
                                GameWinConditionBase gameWinCondition, 
                                List<UnlockCondition> unlockConditions)
    {
        MainframeID = mainframeID;
        NodeID = nodeID;
        MainframeNodeType = nodeType;
        AlertSettings = alertsettings;

        // unlockConditions must not be null, and its Count is read once before the loop. Only the
        // references go into this node's own list, so later adds or removes on the caller's list
        // do not affect it.
        for(int i = 0, ic = unlockConditions.Count; i < ic; i++)
        {
            UnlockCondition temp = unlockConditions[i];
            
            if(null != temp)
            {
                UnlockConditions.Add(temp);
            }
        }
    }

    public bool HasRewardPathUnlockCondition()
    {
		if(null != UnlockConditions)
		{
			foreach(UnlockCondition uC in UnlockConditions)
			{
				if(null != uC)
				{
					// The is test also matches any type derived from
					// UnlockCondition_RewardPathUnlocked.
					if(uC is UnlockCondition_RewardPathUnlocked)
					{
						return true;
					}
				}
			}
		}
        return false;
	}
	
    
	public UnlockCondition_RewardPathUnlocked GetFirstRewardPathUnlockCondition()
	{
        if (null != UnlockConditions)
        {
            foreach (UnlockCondition uC in UnlockConditions)
            {
                if (null != uC)
                {
                    if (uC is UnlockCondition_RewardPathUnlocked)
                    {
                        UnlockCondition_RewardPathUnlocked rewardPathUnlockCondition = uC as UnlockCondition_RewardPathUnlocked;

                        return rewardPathUnlockCondition;
                    }
                }
            }
        }
        // Returns null when no reward-path condition exists, which matches a false result from
        // HasRewardPathUnlockCondition.
        return null;
	}
	
}
