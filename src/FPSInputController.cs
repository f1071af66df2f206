using UnityEngine;

/// <summary>
/// Player input: attack is true while the fire button is held, read on each Update.
/// </summary>
public class FPSInputController : MonoBehaviour {
	public static bool attack;

	void Update () {
		attack = Input.GetButton("Fire1");
	}
}
