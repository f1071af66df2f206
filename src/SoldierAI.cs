/*
 * Drives an enemy that chases the player and attacks once close. Each Update measures the
 * model-to-player distance: beyond 2 units the model turns toward the player and the rigidbody
 * moves forward, and within 4 units it faces the player, stops, freezes and calls Attack. Past 4
 * units, the speed saved in Start is restored. A fire-sound object is muted in Start and unmuted
 * three seconds later by EnemySound.
 */
using UnityEngine;
[System.Serializable]

public class SoldierAI : MonoBehaviour {
	public float attackDist = 1;
	public Transform player;
	public Transform target;
	
	public Transform checkHitByEnemy;


	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	
	
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	
	public Transform model;

	/// <summary>
	/// Set once in Start and copied back into localSpeed on every frame the player is over 4 units
	/// away.
	/// </summary>
	private float tempspeed;//save origin speed for restoring..	
	
	public float localSpeed = 0.8f;


	//For flames and bullets..
	public GameObject flame;

	public GameObject rocketPostion;

	public Transform posGo;

	
	


//=============================
	
public virtual void  Start (){
	//save origin speed
	tempspeed = localSpeed;	
	model.animation [moveAnim.name].wrapMode = WrapMode.Loop;
	model.animation [attackAnim.name].wrapMode = WrapMode.Once;
	
	Invoke("EnemySound",3f);
	GameObject.Find("EnemyFireSound").audio.mute = true;
}
	
public virtual void  Update (){	
	if(Vector3.Distance(model.position, player.position) > 2)
	{
		if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_squat")) {
			model.animation.Stop(moveAnim.name);
		}
		else
		{
			print("> attackdist");
			//Look at target
			model.rotation = Quaternion.Slerp(	model.rotation, 
												Quaternion.LookRotation(player.position - model.position), 
												Time.deltaTime * 9);
			// Keeps only yaw, so the model never tilts when the player stands higher or lower.
			model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
			//Move forward
			var retVelocity = model.TransformDirection( 0, 0, localSpeed );				
			// Moves localSpeed units per second along the model's forward; at 0.8 and 60 frames
			// per second that is about 0.013 per frame.
			rigidbody.MovePosition (new Vector3(rigidbody.position.x, rigidbody.position.y, rigidbody.position.z) + retVelocity * Time.deltaTime);
			
			//Play animation
			model.animation.Play(moveAnim.name);
		}
	}
	
	// Ranges overlap: at distance 3 both this block and the chase block above run in one frame,
	// and the zero speed set here halts movement.
	if(Vector3.Distance(model.position, player.position) <= 4)
	{
		//attacking animation
		print("here");
			
		target = GameObject.Find("Player").transform;

        var direction = target.position - transform.position;  
         Quaternion rotation = Quaternion.LookRotation(direction*2.0f);
         // Attack raycasts toward this object, so it must be assigned before Attack runs.
         checkHitByEnemy = GameObject.Find("Capsule").transform;
        rotation.x = 0;  // freeze rotation
        rotation.z = 0;  // on 2 axes

        transform.rotation = rotation;

		
		
		localSpeed = 0;
		Attack();
		rigidbody.constraints = RigidbodyConstraints.FreezePosition|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ;
	}
	
	else
	{
		// Layer -1 puts the attack clip below the move clip's layer, so walking shows again.
		model.animation[attackAnim.name].layer = -1;
		//Move again
		localSpeed = tempspeed;
		rigidbody.constraints = RigidbodyConstraints.None;
	}
	
}

public virtual void Attack() {
	GameObject rocket = null;

	
	// The attack clip wraps Once, so this check lets a new flame spawn only after the previous
	// attack finishes, and never during a dying clip.
	if (!model.animation.IsPlaying(attackAnim.name)
	&& !model.animation.IsPlaying("Daying_on_belt") 
	&& !model.animation.IsPlaying("MRG_Daying_squat") 
	&& !model.animation.IsPlaying("Daying_squat")

	)
	{
		rocket = (GameObject)Instantiate (flame, posGo.transform.position, posGo.transform.rotation);
	}
			
			
			//anim
	model.animation[attackAnim.name].layer = 1;		
	model.animation.Play(attackAnim.name);
	Destroy (rocket, 0.07f);
	animation.CrossFade(idleAnim.name,0.2f);//play with idle	
	model.animation.Stop(idleAnim.name);
	
	
	
	//hit by enemy....detect if hit player
	var dir = checkHitByEnemy.transform.position - transform.position;	
	RaycastHit hit;
	var random_index = Random.Range(0,5);//random select	
	
				if (Physics.Raycast (transform.position, dir, out hit)) {
					// Only a hit tagged Player draws the red hit line and green reflection ray.
					if (hit.collider.tag == "Player" ){
						
						var hitDirtion = hit.point - transform.position;
						Vector3 ourRefection = Vector3.Reflect(hitDirtion, hit.normal);
						Debug.DrawLine (transform.position, hit.point, Color.red);
						Debug.DrawRay (hit.point, ourRefection, Color.green);
					}
				}
	//End hit...
}


public virtual void EnemySound() {
	GameObject.Find("EnemyFireSound").audio.mute = false;
}
	
	
public virtual void Main (){}
}
