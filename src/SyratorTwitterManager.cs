/*
 * GetManager creates the single shared instance on its first call and hands back the same one
 * afterwards; SendTweet and RequestLogout only log.
 */
using UnityEngine;

// Stand-in for the Twitter service: it logs what it would tweet.
public class SyratorTwitterManager
{
    private static SyratorTwitterManager Manager = null;

    public static SyratorTwitterManager GetManager()
    {
        if (Manager == null)
        {
            Manager = new SyratorTwitterManager();
            Debug.Log("SyratorTwitterManager started");
        }
        return Manager;
    }

    public void SendTweet(string msg, EAnalyticEvent ev)
    {
        // The analytic event only goes into the log line beside the message.
        Debug.Log("SyratorTwitterManager SendTweet (" + ev + "): " + msg);
    }

    public void RequestLogout()
    {
        Debug.Log("SyratorTwitterManager RequestLogout");
    }
}
