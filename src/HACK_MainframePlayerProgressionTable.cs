/*
 * Creates one MainframePlayerProgressionTable on a new GameObject the first time it is asked for,
 * then returns that same component on every later call, so all callers read one shared progression
 * table.
 */
using UnityEngine;


// Temporary instance creation
public static class HACK_MainframePlayerProgressionTable
{
    private static MainframePlayerProgressionTable _Instance = null;

    public static MainframePlayerProgressionTable GetInstance()
    {
        // Unity's null comparison also reports a destroyed component as null, so a new tracker
        // object is built if the old one was destroyed.
        if (HACK_MainframePlayerProgressionTable._Instance == null)
        {
            GameObject go = new GameObject( "zMainframeNodeCompleteTracker",
                typeof(MainframePlayerProgressionTable) );

            HACK_MainframePlayerProgressionTable._Instance = go.GetComponent<MainframePlayerProgressionTable>();
        }

        return HACK_MainframePlayerProgressionTable._Instance;
    }
}
