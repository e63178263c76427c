using UnityEngine;

/// <summary>
/// Flags shared by the making scene's scripts (Make, Drag, MoveBeads) and tiltScr. Make.Start
/// resets them each time the scene loads.
/// </summary>
public class GameManager {

	private static GameManager instance;

	public bool fg;
	public bool beadfg;
	public bool flag;
	public bool flag1;
	public bool flag2;
	public bool fg3;
	public int ctr;
	/// <summary>
	/// Where the dragged object was picked up; Drag puts it back there on release.
	/// </summary>
	public Vector3 is_old_position;

	public static GameManager Instance {
		get {
			if(instance == null) {
				instance = new GameManager();
			}
			return instance;
		}
	}
}
