// Stand-in for the first-person kit that the input script drives.
using System.Linq;
using UnityEngine;

/// <summary>Moves and aims the player.</summary>
public class FPSController : MonoBehaviour
{
	public float Speed = 5;
	public Vector2 Aiming;
	public void Move(Vector3 direction) => transform.position += direction * Speed * Time.deltaTime;
	public void Aim(Vector2 delta) => Aiming += delta;
}

/// <summary>The player's gun.</summary>
public class GunHanddle : MonoBehaviour
{
	public int Shots;
	public bool Zoomed;
	public void Shoot() => Shots++;
	public void Zoom() => Zoomed = !Zoomed;
}

/// <summary>An on-screen touch button.</summary>
public class TouchScreenVal
{
	public Rect AreaTouch;
	public Texture Texture;
	public bool OnTouchPress() => Input.touches.Any(t => t.phase < TouchPhase.Ended && AreaTouch.Contains(t.position));
	public bool OnTouchRelease() => Input.touches.Any(t => t.phase == TouchPhase.Ended && AreaTouch.Contains(t.position));
	public void Draw() => GUI.DrawTexture(AreaTouch, Texture);
}
