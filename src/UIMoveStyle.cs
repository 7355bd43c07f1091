/// <summary>
/// How UI elements appear: OnOff toggles activity, FlyInOut moves them.
/// </summary>
public enum UIMoveStyle
{
	OnOff,
	FlyInOut
}
