/*
 * Forwards achievement and leaderboard calls to a list of online systems held by a lazily created
 * singleton. GetManager builds the manager once, and Init adds the platform's default system from
 * Engine_OnlineSystemBase. CreateAndAddOnlineSystem can add more systems. The achievement-unlock,
 * leaderboard and message methods each call every non-null system in the order added.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerOnlineSystem
{
    private List<Engine_OnlineSystemBase> ActiveOnlineSystems;

    /// <summary>
    /// The constructor is private, so GetManager is the only way to get an instance.
    /// </summary>
    private ManagerOnlineSystem() { ActiveOnlineSystems = new List<Engine_OnlineSystemBase>(); }

    private static ManagerOnlineSystem SingletonInstance = null;
    //An accessor for getting the single instance of this class
    public static ManagerOnlineSystem GetManager()
    {
        if (SingletonInstance == null)
        {
            SingletonInstance = new ManagerOnlineSystem();
            // The field is assigned before Init, so GetManager calls made during Init see this
            // instance.
            SingletonInstance.Init();
        }
        return SingletonInstance;
    }

    protected virtual void Init()
    {
        Engine_OnlineSystemBase tempSys = Engine_OnlineSystemBase.CreateOnlineSystemForPlatform();
        Debug.Log("ManagerOnlineSystem creating system " + tempSys.ToString());
        AddOnlineSystem(tempSys);
    }

    public virtual T CreateAndAddOnlineSystem<T>() where T : Engine_OnlineSystemBase
    {
        T TempSystem = Engine_OnlineSystemBase.CreateOnlineSystem<T>();
        AddOnlineSystem(TempSystem);

        return TempSystem;
    }

    protected virtual void AddOnlineSystem(Engine_OnlineSystemBase newsystem)
    {
        if (newsystem != null)
        {
            // There is no duplicate check, so a system added twice receives every call twice.
            ActiveOnlineSystems.Add(newsystem);
        }
        else
        {
            Debug.LogError("Tried to add null system");
        }
    }

    protected virtual bool RemoveOnlineSystem(Engine_OnlineSystemBase removesystem)
    {
        bool retval = false;

        // Removes only the first match, and returns false if the system was not in the list.
        retval = ActiveOnlineSystems.Remove(removesystem);

        return retval;
    }

    public virtual void UnlockAchievement(EAchievementDefs achievementid)
    {
        for (int SystemIndex = 0; SystemIndex < ActiveOnlineSystems.Count; ++SystemIndex)
        {
            // Destroyed systems compare equal to null under Unity's operator, so they are skipped
            // but remain in the list.
            if (ActiveOnlineSystems[SystemIndex] != null)
            {
                ActiveOnlineSystems[SystemIndex].UnlockAchievement(achievementid);
            }
        }
    }

    public virtual void UpdateAchievementCounter(EAchievementDefs achId, int inc)
    {

    }

    public virtual void UpdateLeaderboard(ELeaderboardDefs leaderboardid, long newvalue)
    {
        for (int SystemIndex = 0; SystemIndex < ActiveOnlineSystems.Count; ++SystemIndex)
        {
            if (ActiveOnlineSystems[SystemIndex] != null)
            {
                ActiveOnlineSystems[SystemIndex].UpdateLeaderboard(leaderboardid, newvalue);
            }
        }
    }

    public virtual void GenericMessage(string message, params object[] args)
    {
        for (int SystemIndex = 0; SystemIndex < ActiveOnlineSystems.Count; ++SystemIndex)
        {
            if (ActiveOnlineSystems[SystemIndex] != null)
            {
                // The params array is passed through as it is, so every system receives the same
                // array object.
                ActiveOnlineSystems[SystemIndex].GenericMessage(message, args);
            }
        }
    }
}
