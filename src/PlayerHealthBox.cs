/*
 * Acts as a health pickup: when a collider tagged Player, Capsule, MainCamera or Untagged enters
 * the trigger, the box deactivates itself and sets the static PlayerProperties.playerHealth to
 * 999.9999.
 */
using System;
using UnityEngine;


[Serializable]
public class PlayerHealthBox : MonoBehaviour
{
	public PlayerProperties SPlayerProperties;

	public virtual void  Update()
	{
	}

	public virtual void  OnTriggerEnter(Collider collision)
	{
		print("object colliding is:      " + collision.gameObject.tag);

		if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "Capsule" || collision.gameObject.tag =="MainCamera" || collision.gameObject.tag =="Untagged")
		{
			gameObject.SetActive(false);
			print("Health increased");
			PlayerProperties.playerHealth = 999.9999f;
		}
	}
}
