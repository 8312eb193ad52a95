using UnityEngine;
using JsonFx.Json;
//save data for stuff exclusive to signed in profile
public class ProfileMiscSaveData
{
    //con be strings however will eventually need cross game and platform comparisons, numbers are your friends
    [JsonName("limyco")]
    public bool FbLikedCompanyPage;
    /// <summary>
    /// Each JsonName string is the key stored in the save. Renaming one means existing saves no
    /// longer fill that field.
    /// </summary>
    [JsonName("limycono")]
    public int FbLikedCompanyPageAppVer;
    [JsonName("zimyco")]
    public bool FbLikedGamePage;
    [JsonName("zimycono")]
    public int FbLikedGamePageAppVer;
    /// <summary>
    /// Sets nothing, so a new object starts with both flags false and both versions 0.
    /// </summary>
    public ProfileMiscSaveData()
    {
    }
    //called after the profile save data object is created for it, for setting default values etc if desired 
    public void PostFactoryCreation(ProfileSaveData owningPSD)
	{
        Debug.Log("ProfileMiscSaveData.PostFactoryCreation");
    }
    //called after the load has been completed	
    public void PostLoadComplete(ProfileSaveData owningPSD)
    {
        Debug.Log("ProfileMiscSaveData.PostLoadComplete");
    }
   
}
