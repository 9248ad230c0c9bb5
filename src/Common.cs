using UnityEngine;

/// <summary>
/// Shared game state starts at FirstRun; NewGame and Restart set it.
/// </summary>
public static class Common
{
	
	// State of the game.
	public enum EGameMode
	{
		FirstRun = 0,
		MainMenu = 1,
		NewGame = 2,
		Play = 3,
		GameOver = 4
	};
	
	// Common game variables.
	public static EGameMode GameMode = EGameMode.FirstRun;
}
