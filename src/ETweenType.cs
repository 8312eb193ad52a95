/// <summary>
/// Two tween kinds, with Lerp at zero as the default and Smerp at one.
/// </summary>
public enum ETweenType {
	Lerp,
	Smerp
};
