/*
 * Entering the Pause state freezes scaled time by zeroing Time.timeScale.
 */
using UnityEngine;

public static class GameManager
{
	public static void EnterGameState(GameState state)
	{
		if (state == GameState.Pause)
		{
			Time.timeScale = 0f;
		}
	}
}
