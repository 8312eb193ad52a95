/*
 * Decides which scene follows the app intro. It first makes sure a profile is loaded, then opens
 * the story intro scene when that profile allows the game intro story display, and otherwise opens
 * the mainframe loading scene.
 */
using UnityEngine;

public class AppIntroSceneNextLoadingLogic : MonoBehaviour
{
    public void DoTestAppIntroStanNextSceneLoadingLogic()
    {
        if (!HACK_ProfileManagerSingleton.Instance.IsProfileLoaded())
        {
            HACK_ProfileManagerSingleton.Instance.HACK_LoadSlot1();
        }
        // The story check reads the profile singleton, so it has to run after the slot load above.
        if (StoryDisplayHelper.CanShowStoryDisplay(EStoryDisplayId.GameIntro, HACK_ProfileManagerSingleton.Instance))
        {
            Debug.Log("Loading stan story intro");
            Application.LoadLevel("NGUI_StanStoryIntro");
        }
        else
        {
            Debug.Log("Loading to mainframe");
            Application.LoadLevel("LoadToMainframeSelectionScene");
        }
    }
}
