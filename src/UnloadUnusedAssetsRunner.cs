using UnityEngine;

public class UnloadUnusedAssetsRunner : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        Debug.Log("Unloading Unused Assets");
        // Runs once when this component starts; the returned operation completes asynchronously
        // and is not waited on.
        Resources.UnloadUnusedAssets();
	}
}
