/// <summary>
/// Left, center and right button positions, implicitly numbered zero to two.
/// </summary>
public enum EConfirmButtonType
{
	Btn_Left,
	Btn_Center,
	Btn_Right,

}
