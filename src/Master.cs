/*
 * Holds the game state and mode as statics shared by all scripts; play starts Pause in NormalRun.
 */
using UnityEngine;

public class Master : MonoBehaviour
{
	public static GameState gameState = GameState.Pause;

	public static GameMode gameMode = GameMode.NormalRun;

	public static GameState preGameState = GameState.Pause;

	public static GameMode preGameMode;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
