using UnityEngine;

/// <summary>
/// Gameplay state of a level. Pause and player health are each one value: PlayerFire.isPause and
/// PlayerRotation.isPause read this pause flag, and playerHealth is PlayerProperties.playerHealth.
/// </summary>
public class GamePlay : MonoBehaviour {
	public static bool isPause;
	public static bool isGameOver;

	public static float playerHealth {
		get { return PlayerProperties.playerHealth; }
		set { PlayerProperties.playerHealth = value; }
	}
}
