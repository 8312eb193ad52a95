/*
 * Manages a persistent object that carries data between scene loads, created under a reserved
 * name. It is found by searching loaded objects for components of the info type. Creation happens
 * only when no such component exists, and lookup returns null unless exactly one instance is
 * found.
 */
using UnityEngine;

public abstract class Engine_SceneTravelInfoBase : CoreMonoBehaviour
{
	//reserved name for the SceneTravelInfoGO
	private static string SceneTravelInfoGOReservedName = "SceneTravelInfoGO";
	
	/// <summary>
	/// Creates a bare object with no info component, so GetSceneTravelInfoGO still returns null
	/// until a component is added to it.
	/// </summary>
	public static GameObject CreateSceneTravelInfoGO()
	{
		GameObject NewInfoGO = null;
		
		Object[] TempArray = GameObject.FindObjectsOfType(typeof(Engine_SceneTravelInfoBase));
		
		// Any existing Engine_SceneTravelInfoBase, of any subclass, blocks creation, and null is
		// returned.
		if(TempArray == null || (TempArray != null && TempArray.Length == 0))
		{
			NewInfoGO = new GameObject(SceneTravelInfoGOReservedName);

			GameObject.DontDestroyOnLoad(NewInfoGO);
		}
		
		return NewInfoGO;
	}

    public static T CreateSceneTravelInfoGOWithComp<T>() where T : Engine_SceneTravelInfoBase
    {
        T NewComp = null;

        // Only T and its subclasses are searched, so an info object of another subclass does not
        // block creating this one.
        Object[] TempArray = GameObject.FindObjectsOfType(typeof(T));

        //only allow creation if one hasn't been found yet
        if (TempArray == null || (TempArray != null && TempArray.Length == 0))
        {
            // Passing the type to the constructor adds the component at creation, so GetComponent
            // finds it at once.
            GameObject NewInfoGO = new GameObject(SceneTravelInfoGOReservedName, new System.Type[]{typeof(T)});

            GameObject.DontDestroyOnLoad(NewInfoGO);

            NewComp = NewInfoGO.GetComponent<T>();
        }

        return NewComp;
    }
	
	public static GameObject GetSceneTravelInfoGO()
	{
		GameObject RetGO = null;
		
		// Searching for the base type means two info objects of different subclasses count as
		// multiple and yield null.
		Engine_SceneTravelInfoBase TempObj = GetSceneTravelInfoGOComponent<Engine_SceneTravelInfoBase>();
		
		if(TempObj != null)
		{
			RetGO = TempObj.gameObject;
		}
				
		return RetGO;
	}

    public static T GetSceneTravelInfoGOComponent<T>() where T : Engine_SceneTravelInfoBase
    {
        T RetComponent = null;

        Object[] SearchResults = GameObject.FindObjectsOfType(typeof(T));

        if (SearchResults != null)
        {
            if (SearchResults.Length == 1)
            {
                //if we successfully found one instance of our info go then we return that component
                RetComponent = SearchResults[0] as T;
            }
            else if (SearchResults.Length == 0)
            {
                RetComponent = null;
            }
            else if (SearchResults.Length > 1)
            {
                //if we found more than one then we should return null
                RetComponent = null;

                //and log an error
                if (Application.isEditor)
                {
                    Debug.LogError("Found multiple scene travel info objects of type (" + typeof(T) + "), unable to determine which to return: " + SearchResults.Length);
                }
            }
        }

        return RetComponent;
    }
}
