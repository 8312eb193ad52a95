/*
 * Root of the saved player profile, serialized as JSON with JsonFx, which nests one save-data
 * object per game area alongside a few top-level values. A new profile comes from
 * CreateNewProfileSaveData, which runs each nested object's PostFactoryCreation hook and stamps
 * the current release code. Loading deserializes a string and runs the pre-component fixups, then
 * each nested object's PostLoadComplete, then the post-component fixups. Only after all of that
 * does it stamp the current release code. Load and save both catch any exception and report
 * failure through their bool result.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class ProfileSaveData
{
	public string PlayerName;

	[JsonName("s1v1c1")]
    public int SavedReleaseVersionCode = 0;



    /// <summary>
    /// Fields without a JsonName attribute are written under their own names, so renaming one
    /// changes its saved key.
    /// </summary>
    public List<int> RewardPathsUnlocked = new List<int>();



	public int LastMainframeMenuMainframeID = 4;

	public MainframeCampaignSaveData MainframeCampaign1 = new MainframeCampaignSaveData();

	public PlayerInventorySavedData PlayerInventory = new PlayerInventorySavedData();

	public TutorialProgressionSaveData TutorialProgression = new TutorialProgressionSaveData();


	public StoryDisplaySaveData StoryDisplayProgression = new StoryDisplaySaveData();
	

	public ProfileMiscSaveData MiscStuff = new ProfileMiscSaveData();

	public PlayerOptionsSaveData PlayerOptions = new PlayerOptionsSaveData();


	public static ProfileSaveData CreateNewProfileSaveData()
	{
		ProfileSaveData newProfile = new ProfileSaveData();
		
		newProfile.PostBrandNewProfileComplete();
		return newProfile;
	}


	private void PostBrandNewProfileComplete()
	{
		int currentVersionCode = AppVersioning.CurrentVersionReleaseCode;

		MainframeCampaign1.PostFactoryCreation(this);
		PlayerInventory.PostFactoryCreation(this);
		TutorialProgression.PostFactoryCreation(this);
		StoryDisplayProgression.PostFactoryCreation(this);
		MiscStuff.PostFactoryCreation(this);
		PlayerOptions.PostFactoryCreation(this);

        SavedReleaseVersionCode = currentVersionCode;
	}


	private void PostLoadComplete()
	{
		int currentVersionCode = AppVersioning.CurrentVersionReleaseCode;

		DoVersionFixupsPreComponentFixup(currentVersionCode);

		MainframeCampaign1.PostLoadComplete(this);
		PlayerInventory.PostLoadComplete(this);
		TutorialProgression.PostLoadComplete(this);
		StoryDisplayProgression.PostLoadComplete(this);
		MiscStuff.PostLoadComplete(this);
		PlayerOptions.PostLoadComplete(this);

		DoVersionFixupsPostComponentFixup(currentVersionCode);

        //only set the current version code if we were able to pass component-based validation
        SavedReleaseVersionCode = currentVersionCode;
	}



    private void DoVersionFixupsPreComponentFixup(int currentVersionCode)
    {
        
    }


	private void DoVersionFixupsPostComponentFixup(int currentVersionCode)
	{
		// This still holds the release code read from the string, because PostLoadComplete
		// replaces it only after this method returns.
		if (SavedReleaseVersionCode < AppVersioning.Version102ReleaseCode)
		{
			if (RewardPathsUnlocked.Count > 0)
			{
				foreach (int rewardPathID in RewardPathsUnlocked)
				{
					switch (rewardPathID)
					{
					case RewardPaths.MainFrame1:
						break;
					case RewardPaths.MainFrame2Node3:
						break;
					case RewardPaths.MainFrame2Node8:
						break;
					case RewardPaths.MainFrame3Node4:
						break;
					case RewardPaths.MainFrame3Node9:
						break;
					default:
						break;
					}
				}
			}
		}
    }


	public static bool TryLoadProfileSaveDataFromString(string dataString, out ProfileSaveData profileData)
	{
		bool bRes = false;
		try 
		{
			JsonReader profileParser = new JsonReader(dataString);
			profileData = profileParser.Deserialize<ProfileSaveData>();
			// A null from Deserialize makes this call throw, and the catch then reports failure
			// with profileData null, so bRes can only be true on this path.
			profileData.PostLoadComplete();
			bRes = (profileData != null);
		} 
		catch (System.Exception e) 
		{
			profileData = null;
			bRes = false;
			Debug.LogError("exception: " + e);
		}

		if (Application.isEditor)
		{
			// The full save string is logged only in the editor; player builds log just the
			// outcome.
			Debug.Log("Profile parsed:" + bRes + " from string:" + dataString);
		}
		else
		{
			Debug.Log("Profile parsed:" + bRes);
		}

		return bRes;
	}


	public static bool TrySaveProfileDataToString(ProfileSaveData profileData, out string dataString)
	{
		bool bRes = false;
		try 
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// JsonWriter appends into sb, so the string is taken only after Write returns.
			JsonWriter profileStringer = new JsonWriter(sb);
			profileStringer.Write(profileData);
			dataString = sb.ToString();
			bRes = true;
		} 
		catch (System.Exception e) 
		{
			dataString = null;
			bRes = false;
			Debug.LogError("exception: " + e);
		}
		return bRes;
	}
}
