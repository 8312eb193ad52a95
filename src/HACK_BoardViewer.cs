using UnityEngine;


/// <summary>
/// HACK to get the boards to show up.
/// </summary>

public static class HACK_BoardViewer  {
   
	public static BoardViewerBase instance ;
    
	/// <summary>
	/// Logs when instance is unset but still returns it, which may be null.
	/// </summary>
	public static BoardViewerBase GetViewer(){
		if(instance == null){
			Debug.LogError("HACK_BoardViewer.instance isn't set");
		}
		return instance ;
	}

}
