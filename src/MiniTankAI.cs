/*
 * Turns toward the player and fires bullet bursts while the player is alive, in range and not
 * paused. Update aims each frame and calls BulletFire after the pause time passes; BulletFire
 * spaces shots by fireRate and, after fifteen shots, pushes that time three seconds ahead.
 */
using UnityEngine;

    public class MiniTankAI : MonoBehaviour
    {
	
	    public Transform bullet;
	    public Transform bulletPosition;
	    public AudioClip enemyAudio;
	    private float nextFire = 0.0f;
	    private float fireRate = 0.2f;
	    private float bulletSpeed = 70.0f;
	    public float attackDist;
	    public Transform playerForDist;
	    private int stopMiniTankFireing = 0;
	    private int countBullets=0;
	    private bool isMachineFire = false;
	    public  PlayerRotation SPlayerRotation;


        void Update()
	    {
		    if(SPlayerRotation.isPause || Vector3.Distance(playerForDist.position,transform.position) >= attackDist || PlayerProperties.playerHealth <= 0)	return;
		
		    Vector3 playerPosition = GameObject.Find("Player").transform.position;
		    Vector3 angles =  Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(transform.position - playerPosition),2 * Time.deltaTime).eulerAngles;
		    // Pitch is pinned to 270 and roll to 0, leaving only yaw to track the player.
		    angles.x = 270;
		    angles.z = 0;
		    transform.rotation= Quaternion.Euler(angles);
		    if(Time.time > stopMiniTankFireing)
			    Invoke("BulletFire", 0);
		
	    }
	
	    public void BulletFire()
	    {
	    	if(Time.time > nextFire){
				    isMachineFire = true;
				    Transform clone = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
				    // Launch speed is 170 along the tank's local up axis.
				    clone.rigidbody.velocity = transform.TransformDirection(new Vector3 (0, bulletSpeed+100,0)); 
				    Physics.IgnoreCollision(clone.collider, collider, true); 
				    Destroy(clone.gameObject, 2.5f); 
				    nextFire = Time.time + fireRate;
				    countBullets++;
					// Fires on the fifteenth shot; at Time.time 10.4 the pause ends at 13, as the
					// cast truncates.
					if(countBullets > 14){
						    countBullets = 0;
					   	 	stopMiniTankFireing = (int)(3 + Time.time);
					   	 	isMachineFire = false;
					}
			}

	    }
    }
