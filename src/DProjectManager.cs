using UnityEngine;

/// <summary>
/// Static state shared between scenes; loadSceneName must be set before a win or the load has no
/// target.
/// </summary>
public class DProjectManager {

	public static bool isReplay;
	public static MiniGame miniGame;
	public static bool isFormGamePlay;
	public static int requiredScore = 100;
	public static string loadSceneName= string.Empty;
}
