/// <summary>
/// A level's config from the map; LevelNumber is 1-based and Time is in seconds.
/// </summary>
public class ExampleLevelDTO : ISceneDTO
{
	public int LevelNumber;
	public int AmountToKill;
	public float Time;
	public bool IsLevelWon;
}
