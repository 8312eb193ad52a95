namespace AnimationOrTween
{
	/// <summary>
	/// What to do when the object is not active.
	/// </summary>

	public enum EnableCondition : int
	{
		/// <summary>
		/// DoNothing is zero, so a field left at its default never enables the object.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay,
	}
}
