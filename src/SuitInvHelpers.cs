/*
 * Picks the localized description for a suit type. Unlocked Juggernaut and Guardian suits get a
 * per-level key, the unlocked default suit gets a fixed key, and locked suits get a locked key.
 */
using UnityEngine;

public class SuitInvHelpers
{

    //////////////////////////////////////////////////////////////////////////
    // Tag Views

    public static string GetSuitDetailedInfoOrLockedStringForSuitType( ESuitType suitType, ProfileManager playerProfile )
    {
        if ( playerProfile.IsSuitTypeUnlocked( suitType ) )
        {
            uint suitLevel = HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer( suitType, playerProfile );
            if ( suitType == ESuitType.ST_Default )
            {
                return ( new GameStringTableComboID( "Suit.None.Desc" ).ResolveToString() );
            }
            else if ( suitType == ESuitType.ST_Juggernaut )
            {
                string juggSuitKey = "Suit.Jugg.Lv." + suitLevel;
                return ( new GameStringTableComboID( juggSuitKey ).ResolveToString() );
            }
            else if ( suitType == ESuitType.ST_Guardian )
            {
                // For example, an unlocked Guardian at level 2 resolves the key Suit.Guard.Lv.2.
                string guardSuitKey = "Suit.Guard.Lv." + suitLevel;
                return ( new GameStringTableComboID( guardSuitKey ).ResolveToString() );
            }
            
            // Unlocked suit types other than the three handled fall back to unlocalized text with
            // the type name.
            return ( "Unknown Suit:" + suitType.ToString() );
        }
        
        // Show generic locked string if not already unlocked
        if ( suitType == ESuitType.ST_Juggernaut )
        {
            // The locked branch covers only Juggernaut and Guardian; any other locked type, the
            // default suit included, gets the unlocalized fallback below.
            return ( new GameStringTableComboID( "Suit.Jugg.Locked" ).ResolveToString() );
        }
        else if ( suitType == ESuitType.ST_Guardian )
        {
            return ( new GameStringTableComboID( "Suit.Guard.Locked" ).ResolveToString() );
        }
        
        return ( "Unknown Suit:" + suitType.ToString() );
    }
}
