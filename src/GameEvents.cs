/*
 * Static event hub: GameLost, LevelWon, PauseGame and GameWon each raise their Action, and nothing
 * happens when no one subscribes; OnEnemyKilled and OnPlayerWasHit have no such wrapper.
 */
using System;

/// <summary>
/// Game-wide events; enemies invoke OnEnemyKilled and OnPlayerWasHit themselves.
/// </summary>
public static class GameEvents
{
	public static Action OnGameEnded, OnGameLost, OnLevelWon, OnEnemyKilled;
	public static Action<bool> OnGamePause;
	public static Action<int> OnPlayerWasHit;

	public static void GameLost() => OnGameLost?.Invoke();
	public static void LevelWon() => OnLevelWon?.Invoke();
	public static void PauseGame(bool isPaused) => OnGamePause?.Invoke(isPaused);
	/// <summary>
	/// Winning the game raises OnGameEnded, since there is no separate game-won event.
	/// </summary>
	public static void GameWon() => OnGameEnded?.Invoke();
}
