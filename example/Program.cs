/*
 * Runs one level on the console. It builds the scene, then loads it with a config for level 2 that
 * needs two kills in 60 seconds. Each step sets that frame's touches or raises game events, then
 * prints the timer, aim, shots, zoom, blood and won panel. At the end it goes back to the map and
 * prints whether the config was marked won.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads the level as the map does, then feeds it frames and touches.
/// </summary>
public static class Program
{
	static GameController game;

	static void Main()
	{
		game = Scene.BuildLevel();
		var dto = new ExampleLevelDTO { LevelNumber = 2, AmountToKill = 2, Time = 60 };
		// The scene has to be built first. Loading starts every script added so far, so
		// BuildLevel's components get Awake and OnEnable here, and only then is the config handed
		// to the loaded event.
		GeneralEventSystem.Instance.LoadLevelWithConfig("Level", dto);
		Step("loaded", 1);
		Step("drag to aim", 0.1f, Finger(TouchPhase.Moved, 300, 300, 20, 10));
		Step("tap shoot", 0.1f, Finger(TouchPhase.Began, 1150, 450));
		Step("press zoom", 0.1f, Finger(TouchPhase.Began, 1150, 250));
		Step("release zoom", 0.1f, Finger(TouchPhase.Ended, 1150, 250));
		Step("20 s on", 20);
		GameEvents.OnPlayerWasHit(1);
		Step("hit", 0.5f);
		Step("3 s on", 3);
		GameEvents.OnEnemyKilled();
		GameEvents.OnEnemyKilled();
		Step("2 kills", 0.1f);
		game.LoadMapAfterWinning();
		Console.WriteLine($"loaded {Application.loadedLevelName}, won {dto.IsLevelWon}");
	}

	/// <summary>
	/// The touches stay in Input for this whole tick, and the next step replaces them, so each
	/// touch lasts exactly one frame.
	/// </summary>
	static void Step(string what, float seconds, params Touch[] touches)
	{
		Input.touches = touches;
		Engine.Tick(seconds);
		var aim = game.Player.GetComponent<FPSController>().Aiming;
		var gun = game.Player.GetComponent<GunHanddle>();
		Console.WriteLine($"{what}: timer '{game.Timer.text}', aim {aim.x},{aim.y}, shots {gun.Shots}, zoom {gun.Zoomed}, blood {game.Blood.activeSelf}, won {game.LevelWonPanel.activeSelf}");
	}

	public static Touch Finger(TouchPhase phase, float x, float y, float dx = 0, float dy = 0) =>
		new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
}
