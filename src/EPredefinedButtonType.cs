public enum EPredefinedButtonType
{
	NotActive,		// Not active button like used on a permanent Back button.

	/// <summary>
	/// Undefined is 1, kept distinct from NotActive, which is zero and the default.
	/// </summary>
	Undefined,

	Btn_Yes,
	Btn_No,
	Btn_Ok,
	Btn_Later,
}
