/*
 * Default is zero, then three levels each for Juggernaut and Guardian.
 */
using UnityEngine;

public enum EStanSuitPrefabType 
{
	Default,

	JuggernautLevel1,
	JuggernautLevel2,
	JuggernautLevel3,
	
	GuardianLevel1,
	GuardianLevel2,
	GuardianLevel3,
}
