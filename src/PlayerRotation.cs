using UnityEngine;

/// <summary>
/// The player's rotation script, which enemies hold to read the pause flag (GamePlay.isPause).
/// </summary>
public class PlayerRotation : MonoBehaviour {
	public bool isPause {
		get { return GamePlay.isPause; }
	}
}
