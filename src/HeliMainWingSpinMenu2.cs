/*
 * Spins the rear rotor about its X axis and the top rotor about its Z axis by wingsSpeed degrees
 * per second of frame time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HeliMainWingSpinMenu2: MonoBehaviour
{



	public GameObject backFan;
	public GameObject topfan;
	public    float  wingsSpeed = 1000;
	public GameObject heliMuzzelFlash;
	private   GameObject prefebgunBullet;
	public GameObject gunBullet;
	public GameObject targetPoint;

	 static public   bool isWait ;
	 static public bool isFire = true;
	 
	public   virtual   void  Update (){

		backFan.transform.Rotate(wingsSpeed*Time.deltaTime,0,0);
		topfan.transform.Rotate(0,0,wingsSpeed*Time.deltaTime);
		
		
		if (HeliInstantiate.isRotateTowardsPlayer) 
		{
			// A blink starts each frame while HeliInstantiate.isRotateTowardsPlayer holds; it only
			// waits one second.
			StartCoroutine(blink());
		}
	}
	
	public	virtual	 IEnumerator blink ()
	{
		
			yield return new WaitForSeconds(1);
		
	}
	
}
