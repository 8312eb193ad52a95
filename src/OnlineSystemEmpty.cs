/*
 * Every override only writes one Debug.Log line, led by the runtime type name, so a subclass logs
 * under its own name and nothing is sent anywhere.
 */
using UnityEngine;

// The online system with no service behind it: it only logs the achievements and leaderboards it is given.
public class OnlineSystemEmpty : Engine_OnlineSystemBase
{
    protected override void StartupInitialization()
    {
        Debug.Log(GetType().Name + " started");
    }

    public override void UnlockAchievement(EAchievementDefs achievementid)
    {
        Debug.Log(GetType().Name + " UnlockAchievement: " + achievementid);
    }

    public override void UpdateAchievementCounter(EAchievementDefs achId, long inc)
    {
        Debug.Log(GetType().Name + " UpdateAchievementCounter: " + achId + " +" + inc);
    }

    public override void UpdateLeaderboard(ELeaderboardDefs leaderboardid, long newvalue)
    {
        Debug.Log(GetType().Name + " UpdateLeaderboard: " + leaderboardid + " " + newvalue);
    }

    public override bool GenericMessage(string message, params object[] args)
    {
        // string.Join lists the params arguments comma-separated; with none, the line ends after
        // the message and a space.
        Debug.Log(GetType().Name + " GenericMessage: " + message + " " + string.Join(", ", args));
        // Reports false whatever the message.
        return false;
    }
}
