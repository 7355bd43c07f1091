/// <summary>
/// Menu states for MenuManager.EnterMenuState; PauseMenu is the only one.
/// </summary>
public enum MenuState
{
	PauseMenu
}
