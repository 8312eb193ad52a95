/*
 * Thin wrappers over Unity's logger, plus a helper that names the calling method from the stack.
 */
using UnityEngine;
using System.Diagnostics;

public class SyratorDebug 
{
	public static void CustomDebugLog(string str)
	{
		UnityEngine.Debug.Log(str);
	}
	
	public static void CustomDebugLog(string formatStr, params object[] args)
	{
		// The arguments go through string.Format, so a placeholder that refers to a missing
		// argument throws.
		UnityEngine.Debug.Log(string.Format(formatStr,args));
	}
	
	public static void CustomDebugLogWarning(string str)
	{
		UnityEngine.Debug.LogWarning(str);
	}
	
	public static void CustomDebugLogError(string str)
	{
		UnityEngine.Debug.LogError(str);
	}

    public static void CustomDebugEditorLog(string str)
    {
        // Logs only when running in the editor, with an EditorLog: prefix.
        if (Application.isEditor)
        {
            UnityEngine.Debug.Log("EditorLog:" + str);
        }
    }

    //Returns the method name from the stack trace of whatever calls it
    public static string GetCallingMethodName(bool includeClassName = true)
    {
        // Frame 1 skips this method's own frame, so a call from Foo.Bar returns "Foo.Bar", or
        // "Bar" without the class name.
        StackFrame frame = new StackFrame(1);
        
        if (includeClassName)
        {
            return frame.GetMethod().DeclaringType.Name + "." + frame.GetMethod().Name;
        }

        return frame.GetMethod().Name;
        
    }
}
