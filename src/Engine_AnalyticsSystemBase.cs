/*
 * Defines the analytics backend interface and the factory that builds a backend. Each system is
 * put on its own new GameObject named AnalyticsSubsystem, which persists across scene loads, and
 * is initialised at once. CreateAnalyticsSystemForPlatform picks the concrete type from the
 * runtime platform.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Engine_AnalyticsSystemBase : CoreMonoBehaviour
{
    protected abstract void StartupInitialization();
    public abstract void LogEvent(EAnalyticEvent eventID);
    public abstract void LogEventWithParams(EAnalyticEvent eventID, Dictionary<string, string> keyvalues);
    public abstract bool GenericMessage(string message, params object[] args);

    public static T CreateSystem<T>() where T : Engine_AnalyticsSystemBase
    {
        T returnSystem = null;

        GameObject systemObj = new GameObject("AnalyticsSubsystem");

        // Each call makes a new persistent object, so repeated calls leave several systems alive
        // across scene loads.
        DontDestroyOnLoad(systemObj);

        returnSystem = systemObj.AddComponent<T>();

        // AddComponent has already run Awake on an active object, so the cached transform is set
        // before StartupInitialization runs.
        returnSystem.StartupInitialization();

        Debug.Log("Created analytics system " + returnSystem.ToString());

        return returnSystem;
    }

    public static Engine_AnalyticsSystemBase CreateAnalyticsSystemForPlatform()
    {
        Engine_AnalyticsSystemBase returnSystem = null;

        // The editor check comes first, so play mode uses the empty system whatever the build
        // target is.
        if (Application.isEditor)
        {
            returnSystem = CreateSystem<AnalyticsSystemEmpty>();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            returnSystem = CreateSystem<AnalyticsSystemFlurry_iOS>();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            returnSystem = CreateSystem<AnalyticsSystemFlurry_Android>();
        }
        else
        {
            returnSystem = CreateSystem<AnalyticsSystemEmpty>();
            Debug.LogError("Unknown platform - defaulting to EMPTY Analytics system");
        }

        return returnSystem;
    }
}
