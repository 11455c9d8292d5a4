/*
 * Builds the level's objects in code. The player gets a controller, a gun and an input script
 * whose shoot and zoom buttons are screen rectangles. The game controller is wired to a timer
 * label, hidden win, lost and blood objects, two spawn points and two hidden level objects.
 */
using UnityEngine;

/// <summary>
/// The level scene laid out in code, as the scene file would lay it out.
/// </summary>
public static class Scene
{
	public static GameController BuildLevel()
	{
		var player = new GameObject();
		player.AddComponent<FPSController>();
		player.AddComponent<GunHanddle>();
		var input = player.AddComponent<FPSInputControllerNew>();
		input.left = input.right = new Texture2D(64, 64);
		// The shoot area spans x 1100 to 1250 and y 400 to 550, so a touch at 1150,450 presses it.
		// The zoom area below spans y 200 to 350, so it holds 1150,250.
		input.touchShoot = new TouchScreenVal { AreaTouch = new Rect(1100, 400, 150, 150), Texture = input.left };
		input.touchZoom = new TouchScreenVal { AreaTouch = new Rect(1100, 200, 150, 150), Texture = input.left };
		var game = new GameObject().AddComponent<GameController>();
		game.Player = player;
		game.Timer = new GameObject().AddComponent<UILabel>();
		game.LevelWonPanel = Hidden();
		game.LevelLostPanel = Hidden();
		game.Blood = Hidden();
		game.Blood.AddComponent<UI2DSprite>().alpha = 0.8f;
		game.Blood.AddComponent<TweenAlpha>().from = 0.8f;
		game.SpawnPlayerTransforms = new[] { Spawn(10), Spawn(20) };
		game.levelObjects = new[] { Hidden(), Hidden() };
		return game;
	}

	static GameObject Hidden()
	{
		var o = new GameObject();
		o.SetActive(false);
		return o;
	}

	static Transform Spawn(float x)
	{
		var t = new GameObject().transform;
		t.position = new Vector3(x, 0, 5);
		return t;
	}
}
