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
		// X spins at wingsSpeed degrees per second. Y and Z get a fixed 180 degrees each frame,
		// whatever the frame time.
		backFan.transform.Rotate(wingsSpeed * Time.deltaTime, 180, 180);
	}
}
