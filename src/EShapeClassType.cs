/// <summary>
/// Add new classes after PlayerImmovable so None stays zero and the existing values keep their
/// numbers.
/// </summary>
public enum EShapeClassType
{
	// Must stay first. Used for validation.
	None,
	
	// Most common shape. Simple black square.
	Normal,

	// White shape used in the editor to mark locations that are known to be breakable.
	Breakable,

	// Shape used in the editor to mark locations that cannot be broken.
	Indestructible,

	// Useful just in the editor. Not an actual inventory Item.
	// Means the shape cannot be moved or selected in any way by the player. Not a pawn or shot.
	PlayerImmovable,

}
