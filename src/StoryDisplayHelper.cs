/*
 * Drives a story screen scene. On load it checks its story id and makes sure a profile is loaded.
 * The continue button marks the story as viewed and loads the next scene for that id. A static
 * check decides whether a given story should be shown for a profile.
 */
using UnityEngine;

[AddComponentMenu("Shatter Crash/Story Display Helper")]
public class StoryDisplayHelper : CoreMonoBehaviour
{
    public EStoryDisplayId StoryDisplayID;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        //sanity check, none should never be chosen
        if (StoryDisplayID == EStoryDisplayId.None)
            Debug.LogError("StoryDisplayID is for level:" + Application.loadedLevelName + " this should never be none!");
        // Slot 1 is loaded only when no profile is loaded yet, so the viewed flag written later
        // has a profile to go into.
        if (!HACK_ProfileManagerSingleton.Instance.IsProfileLoaded())
            HACK_ProfileManagerSingleton.Instance.HACK_LoadSlot1();
    }

    public void ButtonPressedContinue()
    {
        GoToNextScene();
    }
    
     
    static public bool CanShowStoryDisplay(EStoryDisplayId storyToDisplayID, ProfileManager playerProfile)
    {
        bool returnValue = false;
        // Post-boss stories also need the last recorded node attempt to be a win. For example,
        // with M2PostBoss flagged to show and a lost last attempt, the result is false. If no
        // attempt results are available, the result is also false.
        if (playerProfile.ShouldShowStoryDisplay(storyToDisplayID))
        {
            //there are special cases for what we will show at post boss levels
            if (storyToDisplayID == EStoryDisplayId.M1PostBoss || storyToDisplayID == EStoryDisplayId.M2PostBoss
                || storyToDisplayID == EStoryDisplayId.M3PostBoss)
            {
                //only show post boss cutscene if the node was beaten
                int starRating;
                int killCount;
                int numTimesAttempted;
                MainframeNodeAttemptInfo.MainframeNodeAttemptResultInfo lastResult;
                if (MainframeNodeAttemptInfo.GetMainframeNodeAttemptResults(out starRating, out killCount, out numTimesAttempted, out lastResult))
                    returnValue = lastResult.NodeBeaten;
                else
                    returnValue = false;
            }
            else
            {
                returnValue = true;
            }
        }
        else
        {
            returnValue = false;
        }
        return returnValue;
   }

    //this takes us to the next scene
    protected void GoToNextScene()
    {
        // A None id is not recorded; every other id is marked viewed before the scene change.
        if (StoryDisplayID != EStoryDisplayId.None)
        {
            HACK_ProfileManagerSingleton.Instance.SetStoryDisplayViewed(StoryDisplayID);
        }

        //figure out which level you want to go to based on STORY DISPLAY ID
        switch (StoryDisplayID)
        {
            // The intro and the post-boss stories lead to the mainframe selection loader, while
            // the pre-boss stories lead to the access node loader.
            case EStoryDisplayId.GameIntro:
            case EStoryDisplayId.M1PostBoss:
            case EStoryDisplayId.M2PostBoss:
            case EStoryDisplayId.M3PostBoss:
                Application.LoadLevel("LoadToMainframeSelectionScene");
                break;
            case EStoryDisplayId.M1PreBoss:
            case EStoryDisplayId.M2PreBoss:
            case EStoryDisplayId.M3PreBoss:
                Application.LoadLevel("LoadToAccessNodeLevel");
                break;
            default:
                // Any other id, None included, logs a warning and falls back to mainframe
                // selection.
                Debug.LogWarning("Unrecognized StoryDisplayID:" + StoryDisplayID.ToString() + " returning to mainframe selection scene!");
                Application.LoadLevel("LoadToMainframeSelectionScene");
                break;
        }
    }
}
