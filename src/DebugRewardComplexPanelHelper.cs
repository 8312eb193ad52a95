/*
 * Draws a debug button that builds a three-entry reward list, holding two suit-type unlocks and
 * one suit attachment unlock, and passes it to the reward popup menu along with the reward
 * presentation manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugRewardComplexPanelHelper : CoreMonoBehaviour
{
    void OnGUI()
    {
        if (GUILayout.Button("Setup 3 Reward Test"))
        {
            List<RewardAndUnlockTranscript> rewardList = new List<RewardAndUnlockTranscript>();

            rewardList.Add(RewardAndUnlockTranscript.SuitTypeUnlockedTranscript(ESuitType.ST_Guardian));
            rewardList.Add(RewardAndUnlockTranscript.SuitTypeUnlockedTranscript(ESuitType.ST_Juggernaut));
            SuitAttachmentStaticData attDat;
            SuitAttachmentStaticDataTable.Data.GetStaticDataForAttachment(EInventoryID.Attachment_Chest_CoreInfiltrator, out attDat);
            rewardList.Add(RewardAndUnlockTranscript.UnlockedSuitAttachmentTranscript(attDat));

            // FindObjectOfType returns the first active object of that type, or null if there is
            // none, so both objects must already exist in the scene when the button is pressed.
            RewardPresentationManager presMgr = FindObjectOfType<RewardPresentationManager>();

            Menu_RewardPopupComplex rewardMenu = FindObjectOfType<Menu_RewardPopupComplex>();

            rewardMenu.ShowMenu(presMgr, rewardList);
        }
    }
}
