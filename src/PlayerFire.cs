using UnityEngine;

/// <summary>
/// The player's firing state read by the enemies: the pause flag (GamePlay.isPause) and the
/// stage of the level, which starts at 1.
/// </summary>
public class PlayerFire : MonoBehaviour {
	public static int stage = 1;

	public static bool isPause {
		get { return GamePlay.isPause; }
	}
}
