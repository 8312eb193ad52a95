using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

//tracks which tutorials the player has already viewed
public class TutorialProgressionSaveData
{
    //knob in case we don't want the tutorials to show at all
    [JsonName("tdis")]
    public bool TutorialsDisabled;
    [JsonName("tvwd")]
    public List<ETutorialId> TutorialsViewed = new List<ETutorialId>();
    //called after the tutorial section save data object is created for it, for setting default values etc if desired
    public void PostFactoryCreation(ProfileSaveData owningPSD)
    {
        Debug.Log("TutorialProgressionSaveData.PostFactoryCreation called");
    }
    //called after the load has been completed
    public void PostLoadComplete(ProfileSaveData owningPSD)
    {
        Debug.Log("TutorialProgressionSaveData.PostLoadComplete called");
    }
    //business logic
    public bool IsTutorialComplete(ETutorialId tutorialId)
    {
        return TutorialsViewed.Contains(tutorialId);
    }
    //you should call this when the tutorial has been shown
    public void SetTutorialAsViewed(ETutorialId tutorialId)
    {
        if (!TutorialsViewed.Contains(tutorialId))
        {
            TutorialsViewed.Add(tutorialId);
        }
    }
}
