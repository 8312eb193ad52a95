namespace AnimationOrTween
{
	/// <summary>
	/// What to do when the tween activation function deems it necessary to disable the object.
	/// </summary>

	public enum DisableCondition : int
	{
		/// <summary>
		/// The signs mirror Direction: negative goes with reverse, positive with forward, and zero
		/// never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
