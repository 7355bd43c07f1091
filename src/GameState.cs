/// <summary>
/// The game states GameManager reacts to; Pause is the only one.
/// </summary>
public enum GameState
{
	Pause
}
