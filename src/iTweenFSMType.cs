using System;

/// <summary>
/// Enum iTweenFSMType. Allows a type to be specified, full documentation can be found at: http://itween.pixelplacement.com
/// </summary>
public enum iTweenFSMType{
	/// <summary>
	/// The all ID to specify.
	/// </summary>
	all,	
	/// <summary>
	/// The move ID to specify.
	/// </summary>
	move,
	/// <summary>
	/// The rotate ID to specify.
	/// </summary>
	rotate,
	/// <summary>
	/// The scale ID to specify.
	/// </summary>
	scale,
	/// <summary>
	///     The shake ID to specify.
	/// </summary>
	shake,
	/// <summary>
	/// The position ID to specify.
	/// </summary>
	position,
	/// <summary>
	/// The value ID to specify.
	/// </summary>
	value,
	/// <summary>
	/// The look ID to specify.
	/// </summary>
	look
}
