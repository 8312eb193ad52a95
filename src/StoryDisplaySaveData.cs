using UnityEngine;
using JsonFx.Json;

//just for making sure someone knows only to mark these as viewed
public class StoryDisplaySaveData
{
    //knobs in case we don't want the story to show at all
    [JsonName("sdis")]
    public bool StoriesDisabled;
    //defaults are false yoooo!
    [JsonName("sgic")]
    public bool Story_GameIntroComplete;
    /// <summary>
    /// Each JsonName string is the stored key, so renaming one loses that flag in existing saves. A
    /// new story needs a field here plus a case in both switches below; otherwise it hits default.
    /// </summary>
    [JsonName("sm1pre")]
    public bool Story_Mainframe1PreBossComplete;
    [JsonName("sm1post")]
    public bool Story_Mainframe1PostBossComplete;
    [JsonName("sm2pre")]
    public bool Story_Mainframe2PreBossComplete;
    [JsonName("sm2post")]
    public bool Story_Mainframe2PostBossComplete;
    [JsonName("sm3pre")]
    public bool Story_Mainframe3PreBossComplete;
    [JsonName("sm3post")]
    public bool Story_Mainframe3PostBossComplete;
    /// <summary>
    /// Sets nothing, so a new object has stories enabled and every story unseen.
    /// </summary>
    public StoryDisplaySaveData()
    {
    }
    //called after the tutorial section save data object is created for it, for setting default values etc if desired (i.e. if new data types introduced, reading this in so it wasnt in original save file spot)
    public void PostFactoryCreation(ProfileSaveData owningPSD)
    {
        Debug.Log("StoryDisplaySaveData.PostFactoryCreation called");
    }
    //called after the load has been completed
    public void PostLoadComplete(ProfileSaveData owningPSD)
    {
        Debug.Log("StoryDisplaySaveData.PostLoadComplete called");
    }
    //business logic	
    public bool StoryAlreadyDisplayed(EStoryDisplayId storyId)
    {
        bool alreadyDisplayed = false;
        // None reports true so it is never shown. An unrecognized id reports false, and
        // SetStoryAsDisplayed cannot mark it, so it is shown every time it is asked about.
        switch (storyId)
        {
            case EStoryDisplayId.None:
                alreadyDisplayed = true;
                break;
            case EStoryDisplayId.GameIntro:
                alreadyDisplayed = Story_GameIntroComplete;
                break;
			case EStoryDisplayId.M1PreBoss:
				alreadyDisplayed = Story_Mainframe1PreBossComplete;
				break;
			case EStoryDisplayId.M1PostBoss:
				alreadyDisplayed = Story_Mainframe1PostBossComplete;
				break;
			case EStoryDisplayId.M2PreBoss:
				alreadyDisplayed = Story_Mainframe2PreBossComplete;
				break;
			case EStoryDisplayId.M2PostBoss:
				alreadyDisplayed = Story_Mainframe2PostBossComplete;
				break;
			case EStoryDisplayId.M3PreBoss:
				alreadyDisplayed = Story_Mainframe3PreBossComplete;
				break;
			case EStoryDisplayId.M3PostBoss:
				alreadyDisplayed = Story_Mainframe3PostBossComplete;
				break;
            default:
                Debug.LogWarning("Unrecognized story id:" + storyId.ToString());
                alreadyDisplayed = false;
                break;
        }
        return alreadyDisplayed;
    }
    //you should call this when you're done displaying it	
    public void SetStoryAsDisplayed(EStoryDisplayId storyId)
    {
        // None and unrecognized ids change nothing and only log a warning.
        switch (storyId)
        {
            case EStoryDisplayId.None:
                Debug.LogWarning("Can't set story displayed for story is None");
                break;
            case EStoryDisplayId.GameIntro:
                Story_GameIntroComplete = true;
                break;
			case EStoryDisplayId.M1PreBoss:
				Story_Mainframe1PreBossComplete = true;
				break;
			case EStoryDisplayId.M1PostBoss:
				Story_Mainframe1PostBossComplete = true;
				break;
			case EStoryDisplayId.M2PreBoss:
				Story_Mainframe2PreBossComplete = true;
				break;
			case EStoryDisplayId.M2PostBoss:
				Story_Mainframe2PostBossComplete = true;
				break;
			case EStoryDisplayId.M3PreBoss:
				Story_Mainframe3PreBossComplete = true;
				break;
			case EStoryDisplayId.M3PostBoss:
				Story_Mainframe3PostBossComplete = true;
				break;
			default:
                Debug.LogWarning("Unrecognized story id:" + storyId.ToString());
                break;
        }
    }
}
