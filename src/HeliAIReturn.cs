/*
 * Moves the object each frame toward a point verticalDistance above target, stepping by the
 * frame's share of the gap capped at maxMovementSpeed per second, and clears
 * HeliAI.heliEnemiesJumpOut every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliAIReturn : MonoBehaviour
{
	public float verticalDistance;
	public float maxMovementSpeed;
	public Transform target;
	[NonSerialized]
	public static bool heliDepart = false;
	public GameObject heliChild;

	public virtual void  Start() { heliDepart = false; }

	public virtual void  Update()
	{
		Vector3 difference = (target.position - transform.position);
		difference.y += verticalDistance;
		transform.position = transform.position + Vector3.ClampMagnitude((difference * Time.deltaTime), maxMovementSpeed*Time.deltaTime);
		HeliAI.heliEnemiesJumpOut = false;
	}
}
