/*
 * Pushes its rigidbody every frame along its local forward axis with force bulletspeed.
 */
using UnityEngine;

[System.Serializable]
public class CannonBullet : MonoBehaviour {
	public int bulletspeed = 0;
	public Transform bullet;
	
	public virtual void  Update (){
		rigidbody.AddForce(transform.TransformDirection(new Vector3(0,0,bulletspeed)));
	}
	
	public virtual void  Main (){
	}
}
