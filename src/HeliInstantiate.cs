using UnityEngine;

/// <summary>
/// On the attacking helicopter: turns it toward the player each Update. isRotateTowardsPlayer and
/// HeliWingGunController.isWait are true while it does so, letting the wing gun fire, and false once
/// it is disabled.
/// </summary>
public class HeliInstantiate : MonoBehaviour {
	public static bool isRotateTowardsPlayer;

	void Update () {
		RotatetowardsTarget.rotateTowardPoint(GameObject.FindWithTag("Player"), gameObject);
		isRotateTowardsPlayer = true;
		HeliWingGunController.isWait = true;
	}

	void OnDisable () {
		isRotateTowardsPlayer = false;
		HeliWingGunController.isWait = false;
	}
}
