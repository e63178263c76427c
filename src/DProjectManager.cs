using UnityEngine;

/// <summary>
/// Static state shared between scenes; loadSceneName, the scene a win loads, is set by MiniGame.Start
/// from its scene.
/// </summary>
public class DProjectManager {

	public static bool isReplay;
	public static MiniGame miniGame;
	public static bool isFormGamePlay;
	public static int requiredScore = 100;
	public static string loadSceneName= string.Empty;
}
