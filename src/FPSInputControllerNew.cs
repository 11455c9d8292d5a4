/*
 * Turns touch input into movement, aiming, shooting and zooming on the FPSController and
 * GunHanddle on the same GameObject. A gameEnded flag gates all touch handling in Update and the
 * button drawing in OnGUI. End, loss, win and pause events set the flag, and unpausing clears it.
 * Each frame, the first touch moves the player left or right by screen half. A lone touch also
 * aims, unless it lies inside a fixed strip. The shoot and zoom buttons are polled, and aim is
 * reset to zero when no finger is down.
 */
using UnityEngine;


[RequireComponent (typeof(FPSController))]
public class FPSInputControllerNew : MonoBehaviour
{
	private GunHanddle gunHanddle;
	private FPSController FPSmotor;
	private bool gameEnded;
	public TouchScreenVal touchShoot;
	public TouchScreenVal touchZoom;
	private float firetime;
	private float firerate = 0.2f;
	public Texture2D ImgButton;

	/// <summary>
	/// Aim uses deltaPosition times this value times 2, so the default 0.05 gives 0.1 per pixel of
	/// drag.
	/// </summary>
	public float TouchSensMult = 0.05f;
	public Texture left, right;
	public float fwidth;
	public float fheight;
	public static int curzoomindex = 0;
	/// <summary>
	/// Remembers a zoom press, so that zoom fires only on a release that follows it.
	/// </summary>
	bool zoomPressed = false;

	float vslidervalue = 0.0f;
	public float pstime = 0.0f; //pre stand time

	void Start()
	{
		Application.targetFrameRate = 60;
		Screen.lockCursor = false;
	}

	void Awake()
	{
		// RequireComponent guarantees the FPSController, but not the GunHanddle.
		FPSmotor = GetComponent<FPSController>();
		gunHanddle = GetComponent<GunHanddle>();
	}

	void OnEnable()
	{
		GameEvents.OnGameEnded += GameEnded;
		GameEvents.OnGameLost += GameEnded;
		GameEvents.OnLevelWon += LevelWon;
		GameEvents.OnGamePause += GamePaused;
	}

	void OnDisable()
	{
		GameEvents.OnGameEnded -= GameEnded;
		GameEvents.OnLevelWon -= LevelWon;
		GameEvents.OnGamePause -= GamePaused;
		GameEvents.OnGameLost -= GameEnded;
	}

	/// <summary>
	/// The same flag serves as pause state. Unpausing clears it whatever set it.
	/// </summary>
	private void GamePaused(bool isPaused)
	{
		if (isPaused)
			gameEnded = true;
		else
			gameEnded = false;
	}

	void GameEnded()
	{
		gameEnded = true;
	}

	void LevelWon()
	{
		gameEnded = true;
	}


	void Update()
	{
		fwidth = Screen.width;
		fheight = Screen.height;
		rect1 = new Rect(-fwidth / 2 + left.width, 0, left.width, left.height);
		rect2 = new Rect(fwidth / 2 - left.width * 2, 0, left.width, left.height);

		if (!gameEnded && Input.touchCount > 0)
		{
			// Only the first touch decides the direction. A touch left of the screen's midpoint
			// moves left, and any other touch that has begun, moved or stayed still moves right.
			// Ended and canceled touches move nothing.
			if (Input.touches[0].position.x < fwidth / 2 && (Input.touches[0].phase == TouchPhase.Began ||
				Input.touches[0].phase == TouchPhase.Moved ||
				Input.touches[0].phase == TouchPhase.Stationary))
			{
				FPSmotor.Move(Vector3.left);
			}
			else if (Input.touches[0].phase == TouchPhase.Began ||
				Input.touches[0].phase == TouchPhase.Moved ||
				Input.touches[0].phase == TouchPhase.Stationary)
			{
				FPSmotor.Move(Vector3.right);
			}

			// With two or more fingers down, no aim is applied.
			if (Input.touchCount == 1)
			{
				// The strip starts three quarters across the screen and a quarter up, 70 px wide
				// and half the screen tall. On 1920x1080 it covers x 1440 to 1510 and y 270 to
				// 810.
				Rect aimFreeStrip = new Rect(Screen.width / 4f * 3f, Screen.height / 4f, 70, Screen.height / 2);
				if (!aimFreeStrip.Contains(Input.touches[0].position))
				{
					FPSmotor.Aim(Input.touches[0].deltaPosition * TouchSensMult * 2);
				}
			}

			//Button Functions
			if (touchShoot.OnTouchPress())
			{
				gunHanddle.Shoot();
			}
			if (touchZoom.OnTouchPress())
			{
				zoomPressed = true;
			}
			// Zoom is applied on release only if a press was seen earlier. The flag is then
			// cleared for the next press.
			if (touchZoom.OnTouchRelease() && zoomPressed)
			{
				gunHanddle.Zoom();
				zoomPressed = false;
			}
		}
		else
		{
			// If the game has ended while fingers are still down, aim is not reset.
			if (Input.touchCount == 0)
				FPSmotor.Aim(Vector2.zero);
		}
	}


	private Rect rect1, rect2;
	private bool moveRight = false, moveLeft = false;

	void OnGUI()
	{
		// OnGUI can run several times per frame. The buttons are drawn only while the flag is
		// clear.
		if (gameEnded == false)
		{
			if (moveRight)
			{
				FPSmotor.Move(Vector3.right);
			}
			if (moveLeft)
			{
				FPSmotor.Move(Vector3.left);
			}

			//for fire
			touchShoot.Draw();
			touchZoom.Draw();
		}
	}
}
