/// <summary>
/// A zero default is None, the error state, so nodes must be set explicitly before lock checks.
/// </summary>
public enum ENodeAvailability
{
	None,			// default value if set wrong. Represents an error condition if this is the node's status.
	UnDetermined,	// It has not been determined if this node is locked or unlocked.
	Locked,			// A node is locked.
	Unlocked,		// A node is unlocked.
}
