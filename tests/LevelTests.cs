/*
 * Checks one level through the scene built in code. Each test builds its own scene and loads it
 * with a level-2 config of two kills in 60 seconds. It then drives the level with ticks, presses
 * on the shoot and zoom areas and game events, and asserts on the timer, panels, blood, gun and
 * aim.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of one level, played through the example scene.
/// </summary>
public class LevelTests
{
	GameController game = Scene.BuildLevel();
	ExampleLevelDTO dto = new ExampleLevelDTO { LevelNumber = 2, AmountToKill = 2, Time = 60 };
	GunHanddle Gun => game.Player.GetComponent<GunHanddle>();

	public LevelTests()
	{
		// Input and the time scale are static, so they are reset here rather than carried over
		// from an earlier test.
		Input.touches = new Touch[0];
		Time.timeScale = 1;
		GeneralEventSystem.Instance.LoadLevelWithConfig("Level", dto);
	}

	static void Tick(float seconds, params Touch[] touches)
	{
		Input.touches = touches;
		Engine.Tick(seconds);
	}

	static Touch On(float y, TouchPhase phase = TouchPhase.Began) => Program.Finger(phase, 1150, y);

	[Fact]
	public void LoadPlacesPlayerShowsLevelAndCountsDown()
	{
		Assert.Equal(game.SpawnPlayerTransforms[1].position, game.Player.transform.position);
		Assert.True(game.levelObjects[1].activeSelf);
		Assert.False(game.levelObjects[0].activeSelf);
		// After 1.5 s and then 1 s, 2.5 s in all of a 60 s limit, the timer is expected to read
		// 58.
		Tick(1.5f);
		Tick(1);
		Assert.Equal("58", game.Timer.text);
	}

	[Fact]
	public void RunningOutOfTimeLoses()
	{
		// Sixty seconds runs out the limit. The later ticks give the game frames to react, and the
		// shoot press in the last one must then fire nothing.
		Tick(60);
		Tick(1);
		Tick(1, On(450));
		Assert.True(game.LevelLostPanel.activeSelf);
		Assert.Equal("", game.Timer.text);
		Assert.Equal(0, Gun.Shots);
	}

	[Fact]
	public void KillingEnemiesWinsOnce()
	{
		int won = 0;
		Action count = () => won++;
		GameEvents.OnLevelWon += count;
		GameEvents.OnEnemyKilled();
		Assert.False(game.LevelWonPanel.activeSelf);
		// There are three kills against an AmountToKill of 2, so the third must not raise
		// OnLevelWon a second time.
		GameEvents.OnEnemyKilled();
		GameEvents.OnEnemyKilled();
		GameEvents.OnLevelWon -= count;
		Assert.Equal(1, won);
		Assert.True(game.LevelWonPanel.activeSelf);
		Tick(1, On(450));
		Assert.Equal(0, Gun.Shots);
	}

	[Fact]
	public void BackToMapHandsWonConfig()
	{
		ISceneDTO handed = null;
		Action<ISceneDTO> map = d => handed = d;
		GeneralEventSystem.OnLevelFinishedLoadingWithConfigEvent += map;
		game.LoadMapAfterWinning();
		GeneralEventSystem.OnLevelFinishedLoadingWithConfigEvent -= map;
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Same(dto, handed);
		Assert.True(dto.IsLevelWon);
	}

	[Fact]
	public void PauseStopsTimeAndTouchesUntilResumed()
	{
		Tick(1);
		game.Pause();
		// While paused, ten seconds and a shoot press change nothing. The second Pause call
		// resumes, so only the last press fires and the timer still reads 59.
		Tick(10, On(450));
		game.Pause();
		Tick(1, On(450));
		Assert.Equal("59", game.Timer.text);
		Assert.Equal(1, Gun.Shots);
	}

	[Fact]
	public void HitWhenDueShowsBloodThenHidesIt()
	{
		// A hit after 19 s leaves the blood hidden, while one after a further second shows it.
		// Half a second later the fade has lowered the alpha, and after 3 s more the blood is
		// hidden again at alpha 0.8.
		Tick(19);
		GameEvents.OnPlayerWasHit(1);
		Assert.False(game.Blood.activeSelf);
		Tick(1);
		GameEvents.OnPlayerWasHit(1);
		Tick(0.5f);
		var sprite = game.Blood.GetComponent<UI2DSprite>();
		Assert.True(game.Blood.activeSelf);
		Assert.True(sprite.alpha < 0.8f);
		Tick(3);
		Assert.False(game.Blood.activeSelf);
		Assert.Equal(0.8f, sprite.alpha);
	}

	[Fact]
	public void WinningTheGameStopsTouches()
	{
		game.WinGame();
		Tick(1, On(450));
		Assert.Equal(0, Gun.Shots);
	}

	[Fact]
	public void OneFingerOutsideStripAims()
	{
		var drag = Program.Finger(TouchPhase.Moved, 300, 300, 20, 10);
		Tick(1, drag);
		// Only the first tick aims. The drag at x 1000 and the two-finger frame must not, which
		// leaves aim at 2,1 from the single 20,10 drag.
		Tick(1, Program.Finger(TouchPhase.Moved, 1000, 300, 20, 10));
		Tick(1, drag, drag);
		var aim = game.Player.GetComponent<FPSController>().Aiming;
		Assert.Equal(2, aim.x, 3);
		Assert.Equal(1, aim.y, 3);
	}

	[Fact]
	public void ShootFiresAndZoomTogglesOnPressThenRelease()
	{
		Tick(1, On(450));
		// A release with no earlier press must not zoom, while a press followed by a release
		// toggles it once. The player is also expected to end right of its spawn at x 20.
		Tick(1, On(250, TouchPhase.Ended));
		Assert.False(Gun.Zoomed);
		Tick(1, On(250));
		Tick(1, On(250, TouchPhase.Ended));
		Assert.Equal(1, Gun.Shots);
		Assert.True(Gun.Zoomed);
		Assert.True(game.Player.transform.position.x > 20);
	}
}
