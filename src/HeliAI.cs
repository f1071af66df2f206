using System;
using UnityEngine;

[Serializable]
public class HeliAI : MonoBehaviour
{
	public float verticalDistance;
	public float maxMovementSpeed;
	public Transform target;
	public GameObject helitarget;
	public GameObject rope;
	[NonSerialized]
	public static bool heliArrival = false;
	[NonSerialized]
	public static bool heliEnemiesJumpOut = false;

	/// <summary>
	/// Timeline: the spawn hook at 5 s, departure at 10 s, and enemies jump out at 11 s.
	/// </summary>
	public virtual void  Start()
	{
		rope.gameObject.SetActive(false);
		heliArrival = true;
		Invoke("EnemiesJumpOut", 11.0f);
		Invoke ("heliReadyToFly", 10.0f);
		Invoke ("ShouldInstantiateHeliEnemy", 5.0f);
	}

	public virtual void  Update()
	{
		Vector3 difference = (target.position - transform.position);
		// Aims verticalDistance below the target.
		difference.y -= verticalDistance;

		// The step is the shorter of the two: difference (10,0,-10), deltaTime 0.1 and speed 5
		// give (1,0,-1) and (0.35,0,-0.35), so the step is (0.35,0,-0.35).
		transform.position = transform.position + Vector3.ClampMagnitude((difference * Time.deltaTime), maxMovementSpeed*Time.deltaTime);

		print(Vector3.Distance(target.position,gameObject.transform.position));
		// Distance is measured to the point it aims at, verticalDistance below the target.
		if(Vector3.Distance(target.position - Vector3.up * verticalDistance, gameObject.transform.position) < 0.007f)
			rope.gameObject.SetActive(true);
	}

	public virtual void  heliReadyToFly()
	{
		heliArrival = false;
		// Hands control to HeliAIReturn through its static flag.
		HeliAIReturn.heliDepart = true;
	}

	public virtual void  EnemiesJumpOut() { heliEnemiesJumpOut = true; }

	public virtual void  ShouldInstantiateHeliEnemy(){}
}
