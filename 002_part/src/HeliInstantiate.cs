using UnityEngine;

/// <summary>
/// On the attacking helicopter: turns it toward the player each Update. isRotateTowardsPlayer is
/// true while it does so and false once it is disabled.
/// </summary>
public class HeliInstantiate : MonoBehaviour {
	public static bool isRotateTowardsPlayer;

	void Update () {
		RotatetowardsTarget.rotateTowardPoint(GameObject.FindWithTag("Player"), gameObject);
		isRotateTowardsPlayer = true;
	}

	void OnDisable () {
		isRotateTowardsPlayer = false;
	}
}
