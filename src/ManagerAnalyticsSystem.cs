/*
 * Sends analytics calls on to a list of backend systems held by a lazily built singleton. The
 * first GetManager call creates the manager, and Init then adds the default system for the
 * platform. CreateAndAddSystem can add more systems later. Each logging method forwards to every
 * non-null system in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerAnalyticsSystem
{
    private List<Engine_AnalyticsSystemBase> ActiveAnalyticsSystems;

    /// <summary>
    /// The private constructor means instances come only from GetManager.
    /// </summary>
    private ManagerAnalyticsSystem() { ActiveAnalyticsSystems = new List<Engine_AnalyticsSystemBase>(); }

    private static ManagerAnalyticsSystem SingletonInstance = null;
    //An accessor for getting the single instance of this class
    public static ManagerAnalyticsSystem GetManager()
    {
        if (SingletonInstance == null)
        {
            SingletonInstance = new ManagerAnalyticsSystem();
            // Init runs after SingletonInstance is assigned, so a GetManager call made during Init
            // returns this instance instead of building another.
            SingletonInstance.Init();
        }
        return SingletonInstance;
    }

    protected virtual void Init()
    {
        Engine_AnalyticsSystemBase tempSys = Engine_AnalyticsSystemBase.CreateAnalyticsSystemForPlatform();
        Debug.Log("ManagerAnalyticsSystem creating system " + tempSys.ToString());
        AddSystem(tempSys);
    }

    public virtual T CreateAndAddSystem<T>() where T : Engine_AnalyticsSystemBase
    {
        T TempSystem = Engine_AnalyticsSystemBase.CreateSystem<T>();
        AddSystem(TempSystem);

        return TempSystem;
    }

    protected virtual void AddSystem(Engine_AnalyticsSystemBase newsystem)
    {
        if (newsystem != null)
        {
            // Duplicates are not checked, so a system added twice receives each event twice.
            ActiveAnalyticsSystems.Add(newsystem);
        }
        else
        {
            Debug.LogError("Tried to add null system");
        }
    }

    protected virtual bool RemoveSystem(Engine_AnalyticsSystemBase removesystem)
    {
        bool retval = false;

        // List.Remove drops only the first occurrence and returns false when the system is not in
        // the list.
        retval = ActiveAnalyticsSystems.Remove(removesystem);

        return retval;
    }

    public virtual void LogEvent(EAnalyticEvent eventID)
    {
        for (int SystemIndex = 0; SystemIndex < ActiveAnalyticsSystems.Count; ++SystemIndex)
        {
            // Unity's == treats destroyed components as null, so a destroyed system is skipped but
            // stays in the list.
            if (ActiveAnalyticsSystems[SystemIndex] != null)
            {
                ActiveAnalyticsSystems[SystemIndex].LogEvent(eventID);
            }
        }
    }

    public virtual void LogEventWithParams(EAnalyticEvent eventID, Dictionary<string, string> keyvalues)
    {
        for (int SystemIndex = 0; SystemIndex < ActiveAnalyticsSystems.Count; ++SystemIndex)
        {
            if (ActiveAnalyticsSystems[SystemIndex] != null)
            {
                ActiveAnalyticsSystems[SystemIndex].LogEventWithParams(eventID, keyvalues);
            }
        }
    }

    public virtual void GenericMessage(string message, params object[] args)
    {
        for (int SystemIndex = 0; SystemIndex < ActiveAnalyticsSystems.Count; ++SystemIndex)
        {
            if (ActiveAnalyticsSystems[SystemIndex] != null)
            {
                ActiveAnalyticsSystems[SystemIndex].GenericMessage(message, args);
            }
        }
    }
}
