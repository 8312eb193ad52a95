using UnityEngine;
using JsonFx.Json;



public class HACK_ProfileManagerSingleton
{
    private static ProfileManager _instance = null;
    public static ProfileManager Instance
    {
        get 
        { 
            if (_instance == null)
            {
                GameObject zankyoProfilePayloadGO = new GameObject("zPlayerProfileGO",typeof(ProfileManager));
                UnityEngine.Object.DontDestroyOnLoad(zankyoProfilePayloadGO);
                _instance = zankyoProfilePayloadGO.GetComponent<ProfileManager>();
            }

            return _instance;
        }
    }	
}
