using UnityEngine;

/// <summary>
/// Keeps the cursor locked; a stun lets it go for that many seconds.
/// </summary>
public class MouseLock : MonoBehaviour {
	private float stunEnd;

	void Update () {
		Screen.lockCursor = Time.time >= stunEnd;
	}

	public void Stun (float seconds) {
		stunEnd = Time.time + seconds;
		Screen.lockCursor = false;
	}
}
