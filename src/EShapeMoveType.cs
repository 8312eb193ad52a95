/// <summary>
/// Declared internal, so move types are visible only within this assembly.
/// </summary>
internal enum EShapeMoveType
{
	None,

	PlayerGrabMove,
	PlayerGrabMoveGravityDrop,
	PlayerGrabMoveBreak,

	// Non-player initiated physics like things.
	PlayerShot,
	ShatterComboBreak,
	ShatterComboBreakGravityDrop,

	// Editor only
	EditorPlayerShot,
	EditorPlayerGrabMove,
}
