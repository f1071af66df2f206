using UnityEngine;

/// <summary>
/// The player's health, shared by every script; the player starts at full health, 1000.
/// </summary>
public class PlayerProperties : MonoBehaviour {
	public static float playerHealth = 1000;
}
