/*
 * EnterMenuState shows the pause menu through the instance Awake stored, so Awake must run first.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public PanelControl pauseMenu;

	private static MenuManager instance;

	void Awake()
	{
		instance = this;
	}

	public static void EnterMenuState(MenuState state)
	{
		if (state == MenuState.PauseMenu)
		{
			instance.pauseMenu.Show();
		}
	}
}
