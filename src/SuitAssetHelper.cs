/*
 * Holds the armor prefab configurations for each suit type at levels one to three, which
 * AttachArmorSetToSuit reads when choosing Juggernaut pieces.
 */
using UnityEngine;

public class SuitAssetHelper : CoreMonoBehaviour
{
	public SuitArmorPiecesConfig GuardianLevel1;
	public SuitArmorPiecesConfig GuardianLevel2;
	public SuitArmorPiecesConfig GuardianLevel3;
	
	public SuitArmorPiecesConfig JuggernautLevel1;
	public SuitArmorPiecesConfig JuggernautLevel2;
	public SuitArmorPiecesConfig JuggernautLevel3;
}
