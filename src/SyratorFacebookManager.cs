/*
 * GetManager creates one shared instance on its first call and returns that same one afterwards;
 * each method only writes a Debug.Log line.
 */
using UnityEngine;

// Stand-in for the Facebook service: it logs what it would post.
public class SyratorFacebookManager
{
    private static SyratorFacebookManager Manager = null;

    public static SyratorFacebookManager GetManager()
    {
        if (Manager == null)
        {
            // The start line is logged only on this first creation.
            Manager = new SyratorFacebookManager();
            Debug.Log("SyratorFacebookManager started");
        }
        return Manager;
    }

    public void PostMessage(string msg)
    {
        Debug.Log("SyratorFacebookManager PostMessage: " + msg);
    }

    public void RequestLogout()
    {
        Debug.Log("SyratorFacebookManager RequestLogout");
    }
}
