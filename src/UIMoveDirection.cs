/// <summary>
/// Offset side for fly-in elements; tests expect 1.8 vertically, 2 horizontally.
/// </summary>
public enum UIMoveDirection
{
	Up,
	Down,
	Left,
	Right
}
