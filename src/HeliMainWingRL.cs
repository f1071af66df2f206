/*
 * Spins the helicopter's rear and top rotors every frame. While
 * HeliInstantiate.isRotateTowardsPlayer holds, it flashes the Gun/Rocket child and switches the
 * Gun/HeliGunSound child by the pause flag and the SoundOn preference. Otherwise both children are
 * hidden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HeliMainWingRL: MonoBehaviour
{



	public GameObject backFan;
	public GameObject topfan;
	public    float  wingsSpeed = 1000;
	public GameObject heliMuzzelFlash;
	private GameObject prefebgunBullet;
	public GameObject gunBullet;
	public GameObject targetPoint;
	public PlayerRotation SPlayerRotation;

	 static public   bool isWait ;
	 static public bool isFire = true;
	 
	public   virtual   void  Update (){
		
		// Pause hides the gun sound here, and the later step that turns it on also checks isPause,
		// so the sound stays off while paused.
		if(SPlayerRotation.isPause)
			transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
		
		
		
		// Rotation is scaled by frame time, so wingsSpeed is in degrees per second: at 1000 and a
		// 0.02 s frame, each rotor turns 20 degrees.
		backFan.transform.Rotate(wingsSpeed*Time.deltaTime,0,0);
		topfan.transform.Rotate(0,0,wingsSpeed*Time.deltaTime);
		
		
		if (HeliInstantiate.isRotateTowardsPlayer)
		{

			// A new blink starts on every frame of this state, so the rocket is shown again each
			// frame.
			StartCoroutine(blink());

			// Sound stays off while paused or when the stored value is exactly "False"; any other
			// value turns the gun sound on.
			if(PlayerPrefs.GetString("SoundOn")=="False")
				transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
			else if(!SPlayerRotation.isPause)
				transform.Find("Gun/HeliGunSound").gameObject.SetActive(true);
		}
		
		if(!HeliInstantiate.isRotateTowardsPlayer)
		{
			transform.Find("Gun/Rocket").gameObject.SetActive(false);
			transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
			
		}
	}

	/// <summary>
	/// Shows Gun/Rocket, waits one second of scaled game time, then hides it.
	/// </summary>
	public	virtual	 IEnumerator blink ()
	{

		transform.Find("Gun/Rocket").gameObject.SetActive(true);

	
			yield return new WaitForSeconds(1);
		transform.Find("Gun/Rocket").gameObject.SetActive(false);
	}
	
}
