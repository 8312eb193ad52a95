using System;

/// <summary>
/// None is zero, so fields left unassigned read as None until they are set.
/// </summary>
public enum EShapeProxyType
{
	None,		// Used for a default variable where the variable will be assigned at a later time.
	Normal,		// Type of shape used in a standard Mainframe App.
	Editor,		// Type of shape used in the Editor. There are additional things a Editor shape can do over a normal shape.
}
