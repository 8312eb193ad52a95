/*
 * Lazily builds one persistent GameObject carrying a ProfileManager and returns that same
 * component on every later call.
 */
using UnityEngine;
using JsonFx.Json;



public class HACK_ProfileManagerSingleton
{
    private static ProfileManager _instance = null;
    public static ProfileManager Instance
    {
        get 
        { 
            // Unity's == treats a destroyed component as null, so a destroyed instance gets
            // rebuilt here.
            if (_instance == null)
            {
                GameObject profileGO = new GameObject("zPlayerProfileGO",typeof(ProfileManager));
                UnityEngine.Object.DontDestroyOnLoad(profileGO);
                _instance = profileGO.GetComponent<ProfileManager>();
            }

            return _instance;
        }
    }	
}
