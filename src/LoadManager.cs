using UnityEngine;

/// <summary>
/// Loads levels by name.
/// </summary>
public static class LoadManager {
	public static void Load(string levelName)
	{
		Application.LoadLevel(levelName);
	}
}
