using System;
using System.Collections.Generic;
using UnityEngine;

public static class UnlockManager
{
    public static bool EvaluateUnlockedSecondaryObjective(int a0, int a1, GameManagerStandard.GameInfoForSecondaryCheck info, ProfileManager pm, List<RewardAndUnlockTranscript> t) { throw new NotImplementedException(); }
    public static void FigureOutSecondaryObjectiveUnlocksReward(ref GameManagerStandard.StatsPassRelatedStuffChanged s, ProfileManager pm, List<RewardAndUnlockTranscript> t) { throw new NotImplementedException(); }
    public static void UnlockAttachmentInventoryItem(EInventoryID id, ProfileManager pm, List<RewardAndUnlockTranscript> t) { throw new NotImplementedException(); }
    public static void UnlockProgramInventoryItemWithTranscriptRecord(EInventoryID id, ProfileManager pm, List<RewardAndUnlockTranscript> t) { throw new NotImplementedException(); }
    public static void UnlockGuardianSuitForPlayer(ProfileManager pm, List<RewardAndUnlockTranscript> t) { throw new NotImplementedException(); }
    public static void UnlockJuggernautSuitForPlayer(ProfileManager pm, List<RewardAndUnlockTranscript> t) { throw new NotImplementedException(); }
}
