/// <summary>
/// The config a loaded scene is handed.
/// </summary>
public interface ISceneDTO
{
}
