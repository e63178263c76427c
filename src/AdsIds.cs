/// <summary>
/// This app's own store link, which the promotion scripts skip so the game never advertises
/// itself. The host sets it before the first scene loads.
/// </summary>
public class AdsIds {
	public static string appId;
}
