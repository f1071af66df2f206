using System;
using UnityEngine;

[Serializable]
public class HeliBackWingSpin : MonoBehaviour
{
	public GameObject backFan;
	public float wingsSpeed;

	public HeliBackWingSpin() {wingsSpeed = 1000;}

	public virtual void  Update()
	{
		// X spins at wingsSpeed degrees per second.
		backFan.transform.Rotate(wingsSpeed * Time.deltaTime, 0, 0);
	}
}
