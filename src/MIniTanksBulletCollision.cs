/*
 * Every collision destroys the bullet. Hits on objects tagged Player, Capsule or MainCamera also
 * subtract 2 from the static player health and set the shared blood flag.
 */
using System;
using UnityEngine;

[Serializable]
public class MIniTanksBulletCollision : MonoBehaviour
{
	[NonSerialized]
	public static bool isDrawBloodTexture;
	public PlayerProperties playerObject;
	private float alpha;

	public virtual void OnCollisionEnter(Collision other)
	{
		print("minitank bullet is hitting:    " + other.gameObject.tag);
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Capsule" || other.gameObject.tag == "MainCamera")
		{
			isDrawBloodTexture = true;
			PlayerProperties.playerHealth = PlayerProperties.playerHealth - 2f;
			Destroy(gameObject);
		}
		else
		{
			// Because the flag is static, a miss here clears the blood effect set by an earlier
			// hit.
			isDrawBloodTexture = false;
			Destroy(gameObject);
		}
	}
}
