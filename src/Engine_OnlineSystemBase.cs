/*
 * Defines the online-service interface for achievements and leaderboards, plus a factory that
 * builds the services. Each concrete system goes on its own new GameObject named OnlineSubsystem,
 * which persists across scene loads, and is initialised at once. CreateOnlineSystemForPlatform
 * chooses the concrete type from the runtime platform and falls back to OnlineSystemEmpty.
 */
using UnityEngine;

public abstract class Engine_OnlineSystemBase : CoreMonoBehaviour
{
    protected abstract void StartupInitialization();
    public abstract void UnlockAchievement(EAchievementDefs achievementid);
    public abstract void UpdateAchievementCounter(EAchievementDefs achId, long inc);
    public abstract void UpdateLeaderboard(ELeaderboardDefs leaderboardid, long newvalue);
    public abstract bool GenericMessage(string message, params object[] args);

    public static T CreateOnlineSystem<T>() where T : Engine_OnlineSystemBase
    {
        T returnSystem = null;

        GameObject systemObj = new GameObject("OnlineSubsystem");

        // Each call creates another persistent object, so a second call leaves two systems alive.
        DontDestroyOnLoad(systemObj);

        returnSystem = systemObj.AddComponent<T>();

        returnSystem.StartupInitialization();

        Debug.Log("Created online system " + returnSystem.ToString());

        return returnSystem;
    }

    public static Engine_OnlineSystemBase CreateOnlineSystemForPlatform()
    {
        Engine_OnlineSystemBase returnSystem = null;

        // In the editor the empty system is used whatever the build target is.
        if (Application.isEditor)
        {
            returnSystem = CreateOnlineSystem<OnlineSystemEmpty>();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.LogWarning("HACK - Using Empty Online System for iOS Player");
            // iOS builds get OnlineSystemGameCenter. Android and unknown platforms get
            // OnlineSystemEmpty, and an unknown platform also logs an error.
            returnSystem = CreateOnlineSystem<OnlineSystemGameCenter>();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Debug.LogWarning("HACK - Using Empty Online System for Android Player");
            returnSystem = CreateOnlineSystem<OnlineSystemEmpty>();
        }
        else
        {
            returnSystem = CreateOnlineSystem<OnlineSystemEmpty>();
            Debug.LogError("Unknown platform - defaulting to EMPTY system " + returnSystem.ToString());
        }

        return returnSystem;
    }
}
