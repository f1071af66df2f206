/*
 * Spins the rotors and, while HeliInstantiate.isRotateTowardsPlayer and the static isWait both
 * hold, shows the muzzle flash and launches one reused bullet object through Fire. Update and Fire
 * share the static isFire flag, so a new shot starts only after the previous bullet has been
 * hidden and parked above the muzzle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HeliWingGunController: MonoBehaviour
{



	public GameObject backFan;
	public GameObject topfan;
	public  float  wingsSpeed = 1000;
	public GameObject heliMuzzelFlash;
	public   GameObject prefebgunBullet;
	public GameObject gunBullet;
	public GameObject targetPoint;
	

	static public   bool isWait ;
	public int waitTime;

	static public bool isFire = true;
	 
	public   virtual   void  Update (){

		backFan.transform.Rotate(wingsSpeed*Time.deltaTime,0,0);
		topfan.transform.Rotate(0,0,wingsSpeed*Time.deltaTime);
		
		
		if (HeliInstantiate.isRotateTowardsPlayer && isWait) 
		{
			transform.Find("Gun/muzzleFlash").gameObject.SetActive(true);
		
			// Only the exact string "False" mutes the gun sound, and nothing here turns it back
			// on.
			if(PlayerPrefs.GetString("SoundOn")=="False")
				transform.Find("Gun/muzzleFlash/HeliGunSound").gameObject.SetActive(false);

			// Fire clears the static isFire first and sets it again once its bullet is parked, so
			// all controllers together fire one shot every two seconds.
			if(isFire)
			StartCoroutine(Fire());
		
			
		}
		
		if(!HeliInstantiate.isRotateTowardsPlayer)
		{
			
			
			transform.Find("Gun/muzzleFlash").gameObject.SetActive(false);
			
			
			
		}
	}
	
	public	virtual	 IEnumerator Fire (){
		

		isFire=false;
		
	
		prefebgunBullet.SetActive(true);
		
		Quaternion targetRotation = Quaternion.LookRotation(targetPoint.transform.position - prefebgunBullet.gameObject.transform.position, Vector3.up); 
		
		// The bullet turns only part way toward targetPoint: at a 0.02 s frame, Slerp covers 0.04
		// of the angle.
		prefebgunBullet.transform.rotation = Quaternion.Slerp(prefebgunBullet.transform.rotation, targetRotation, Time.deltaTime * 2);
		
		// The force is applied once, in the default force mode, along the helicopter's forward
		// axis rather than toward the target.
		prefebgunBullet.rigidbody.AddForce(transform.TransformDirection(Vector3.forward * 50000));
		
		
		yield return new WaitForSeconds (2);
		
		prefebgunBullet.SetActive(false);
		// The hidden bullet waits five units above the muzzle flash, so the next shot starts from
		// there.
		prefebgunBullet.transform.position=heliMuzzelFlash.transform.position+new Vector3 (0,5,0);
		isFire=true;

	}
	
}
