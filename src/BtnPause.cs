/*
 * Pauses the game and opens the pause menu when the button is clicked.
 */
using UnityEngine;

public class BtnPause : MonoBehaviour
{
	void OnClick()
	{
		GameManager.EnterGameState(GameState.Pause);
		MenuManager.EnterMenuState(MenuState.PauseMenu);
	}
}
