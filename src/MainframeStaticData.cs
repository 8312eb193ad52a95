/*
 * Groups a mainframe's ID with its nodes and its unlock conditions, keeping only the non-null
 * conditions passed to the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainframeStaticData
{
    public readonly int MainframeID;
    public List<MainframeNodeStaticData> MyNodes = new List<MainframeNodeStaticData>();
	public List<UnlockCondition> UnlockConditions = new List<UnlockCondition>();

    public MainframeStaticData(int mainframeID, params UnlockCondition[] unlockConditions)
    {
        MainframeID = mainframeID;
		
		for(int i = 0,ic = unlockConditions.Length; i < ic; i++)
		{
			UnlockCondition temp = unlockConditions[i];
			
			if(null != temp)
			{
				UnlockConditions.Add(temp);
			}
		}
    }

    public IEnumerable<MainframeNodeStaticData> GetNodeStaticDataForMainframeIterator()
    {
        // Hands out the list itself, not a copy.
        return MyNodes;
	}
}
