/*
 * Moves a soldier up toward player along the model's local negative Y axis. Once it is within
 * attackDist of player, it runs along local Z toward player2 and attacks when within runDistance
 * of it. climbUp turns false the first time player is reached, and nothing here sets it back, so
 * climbing does not resume.
 */
using UnityEngine;

[System.Serializable]
public class StairSoldierAI : MonoBehaviour {
	public float attackDist = 0.1f;
	public float runDistance = 0.1f;
	public Transform player;
	public Transform player2;
	public Transform target;
	public Transform checkHitByEnemy;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AnimationClip runAnim;
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public Transform model;
	private float tempspeed;
	public float localSpeed = 4;
	public bool climbUp = true;
	public GameObject flame;
	public GameObject rocketPostion;
	public Transform posGo;
	
	public virtual void  Start (){
		tempspeed = localSpeed;
	}
	
	public virtual void  Update (){
		// If a death clip is seen while climbing, gravity and a push along -X drop the body, and
		// DeathCall hides it 2 s later.
		if (Vector3.Distance(model.position, player.position) > attackDist && climbUp)
		{
			if(model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("Daying_lying"))
			{
				model.rigidbody.useGravity = true;
				model.rigidbody.AddForce(-10,0,0);
				Invoke("DeathCall",2);
				model.animation.Stop(moveAnim.name);
			}
			else
			{
				model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
				// Keeping only the yaw stops the look rotation from tilting the model toward a
				// target above or below it.
				model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
				
				// At localSpeed 4 and a 0.02 s frame, each step moves 0.08 units along the model's
				// local -Y.
				Vector3 forward = model.TransformDirection(new Vector3(0, -localSpeed, 0));
				rigidbody.MovePosition (new Vector3(rigidbody.position.x, rigidbody.position.y, rigidbody.position.z) + forward * Time.deltaTime);
			}
		}
		if (Vector3.Distance(model.position, player.position) <= attackDist)
		{
			climbUp = false;
			model.animation.Stop(moveAnim.name);	
			model.animation.Play(runAnim.name);
			// Freezing Y position stops physics from moving the body vertically during the ground
			// run.
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
			if(Vector3.Distance(model.position, player2.position) > attackDist)
			{
				model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player2.position - model.position), Time.deltaTime * 9);
				model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
				
				Vector3 forward = model.TransformDirection(new Vector3(0, 0, localSpeed));
				rigidbody.MovePosition (new Vector3(rigidbody.position.x, rigidbody.position.y, rigidbody.position.z) + forward * Time.deltaTime);
			}
			if(Vector3.Distance(model.position, player2.position) <= runDistance)
			{
				// Both lookups are by object name; if either object is absent, Find returns null
				// and reading transform throws.
				target = GameObject.Find("Player").transform;
				Vector3 direction = target.position - transform.position;
				Quaternion rotation = Quaternion.LookRotation(direction*2);
				checkHitByEnemy = GameObject.Find("Capsule").transform;
				// Zeroing x and z leaves only the y and w components, so the root turns about the
				// vertical axis.
				rotation.x = 0;
				rotation.z = 0;
				transform.rotation = rotation;
				localSpeed = 0;
				model.animation.Stop(runAnim.name);
				Attack();
				rigidbody.constraints =RigidbodyConstraints.FreezeAll;
				
			}
		}
	}
	
	public virtual void  DeathCall (){
		gameObject.SetActive(false);
	}
	
	public virtual void  Attack (){		
		GameObject obj = null;
        // A flame spawns only when neither the attack clip nor a death clip is playing.
        if (!model.animation.IsPlaying(attackAnim.name) && !model.animation.IsPlaying("Daying_on_back")
        && !model.animation.IsPlaying("Daying_lying") && !model.animation.IsPlaying("Daying_squat"))
        {
        obj = Instantiate(flame,posGo.transform.position,posGo.transform.rotation) as GameObject;				
		}
        
        model.animation[attackAnim.name].layer = 1;
        model.animation.Play(attackAnim.name); 
		Destroy(obj, 0.07f);
        animation.CrossFade(idleAnim.name, 0.2f); 
        model.animation.Stop(idleAnim.name);
		
		// A ray toward checkHitByEnemy that strikes a Player-tagged collider only draws Scene-view
		// debug lines, red for the hit and green for its reflection.
		Vector3 dir = checkHitByEnemy.transform.position - transform.position;
	    RaycastHit hit;
	    int randSound = Random.Range(0,5);    // Select Randon between 0 and 4 
		if (Physics.Raycast (transform.position, dir, out hit)) {
			if (hit.collider.tag == "Player") {
				Vector3 incomingVec = hit.point - transform.position;
				Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);
				
				
				Debug.DrawLine (transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflectVec, Color.green);
			}
		}

	}
	
	public virtual void  Main (){
	}
}
