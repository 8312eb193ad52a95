namespace AnimationOrTween
{
	/// <summary>
	/// The animation direction.
	/// </summary>

	public enum Direction : int
	{
		/// <summary>
		/// Signed values make Reverse and Forward opposites, with Toggle at zero as the default.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
