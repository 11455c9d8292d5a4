// Stand-in for the NGUI widgets of the HUD.
using System;
using UnityEngine;

/// <summary>A text label.</summary>
public class UILabel : Component
{
	public string text;
}

/// <summary>A sprite with an alpha.</summary>
public class UI2DSprite : Component
{
	public float alpha = 1;
}

/// <summary>Fades the UI2DSprite on its object from one alpha to another.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 1, to, duration = 1;
	float elapsed;
	bool playing;

	public void ResetToBeginning() => elapsed = 0;
	public void PlayForward() => playing = true;

	void Update()
	{
		if (!playing) return;
		elapsed = MathF.Min(elapsed + Time.deltaTime, duration);
		GetComponent<UI2DSprite>().alpha = from + (to - from) * elapsed / duration;
		playing = elapsed < duration;
	}
}

/// <summary>NGUI helpers.</summary>
public static class NGUITools
{
	public static int RandomRange(int min, int max) => Random.Shared.Next(min, max + 1);
}
