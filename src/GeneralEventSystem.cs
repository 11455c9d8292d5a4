using System;
using UnityEngine;

/// <summary>
/// Loads a scene and hands it its config.
/// </summary>
public class GeneralEventSystem
{
	public static readonly GeneralEventSystem Instance = new GeneralEventSystem();
	public static Action<ISceneDTO> OnLevelFinishedLoadingWithConfigEvent;

	public void LoadLevelWithConfig(string levelName, ISceneDTO sceneDTO)
	{
		Application.LoadLevel(levelName);
		OnLevelFinishedLoadingWithConfigEvent?.Invoke(sceneDTO);
	}
}
