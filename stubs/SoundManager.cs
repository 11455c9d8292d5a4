// Stand-in for the sound player: no sound device here, so it prints the clip.
using System;

/// <summary>Plays sound effects.</summary>
public static class SoundManager
{
	public static void PlaySFX(string clipName) => Console.WriteLine("SFX " + clipName);
}
