/*
 * Drives an enemy that chases the player and damages it by raycast rather than with bullets. Start
 * finds the player by tag. Update applies stop, pause, dead-player and activation-distance early
 * returns, using a per-instance activation distance of 70, then chases while outside attackDist
 * and calls Attack inside it. Attack spawns a short-lived flame, plays the attack clip and, while
 * that clip is playing, casts a ray toward the player that subtracts health on a tagged hit and
 * sometimes schedules an attack sound.
 */
using UnityEngine;

[System.Serializable]
public class StaticEnemyAI2 :  MonoBehaviour {
public AnimationClip walkAnim;
public AnimationClip runAnim;
public AnimationClip pointingGunAnim;
public AnimationClip fireStandingAnim;
public AnimationClip fireWalkingAnim;
public AnimationClip fireRunningAnim;
public AnimationClip fireSittingAnim;
public AnimationClip fromStandToSquatAnim;
public AnimationClip fromSquatToStandAnim;
public AnimationClip dyingonBackAnim;
public AnimationClip dyingOnBeltAnim;
public AnimationClip idleAnim;
public AnimationClip attackAnim;
public AnimationClip firstbullethit;
public AudioClip enemyAudio ;
float nextFire ;
float fireRate  = 0.2f ;
float bulletSpeed  = 10.0f ;
int stopMiniTankFireing ;
int countBullets;
bool isMachineFire = false;
public AudioClip zombieFootStep ;
public AudioClip zombieAttack1 ;
public AudioClip zombieAttack2 ;
public AudioClip playerHit1 ;
public AudioClip playerHit2 ;
public AudioClip enemyDie1 ;
public AudioClip enemyDie2 ;

public Transform player 	;
public Transform model ;
Transform _me;
public Transform enemyForDist ;
public Transform playerForDist ;
public Transform checkHitByEnemy ;
float tempspeed ;
public float localSpeed  = 5f ;
public float attackDist  = 5 ;
float time ;
float alpha ;
bool isZombieHit  = false;
bool isZombieRun  = false;
[System.NonSerialized]
public static bool isZombieHitPlayer = false ;
public bool isDrawBloodTexture = false ;
/// <summary>
/// Per-instance and editable in the inspector, so each enemy can have its own activation range.
/// </summary>
public int enemyActivationDistance  = 70 ;
public GameObject flame ;
public Transform flamePos ;
public PlayerProperties PlayerPropertiesVar ;
public virtual void  Start (){
	gameObject.rigidbody.useGravity = true ;
	// FindWithTag needs an object tagged "Player" at Start, or reading .transform throws.
	player = GameObject.FindWithTag ("Player").transform ;
	tempspeed = localSpeed ;
	if(!_me )
		_me = transform;
	model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
	model.animation[idleAnim.name].wrapMode = WrapMode.Once;
}
public virtual void  Update (){
	// Either global flag freezes the rigidbody and halts every clip until it clears.
	if(SniperEnemyAI.enemiesStop ){
		rigidbody.constraints = RigidbodyConstraints.FreezeAll ;
		model.animation.Stop ();
		return ;
	}        
	if(PlayerFire.isPause ){
		model.animation.Stop ();
		rigidbody.constraints = RigidbodyConstraints.FreezeAll ;
		return ;
	}
	if(model.transform.animation.IsPlaying ("hit1") || model.transform.animation.IsPlaying ("fallBack") || model.transform.animation.IsPlaying ("fallToFace") )
		if(PlayerFire.isPause){
			model.animation.Stop ();
			rigidbody.constraints = RigidbodyConstraints.FreezeAll ;
			return ;
		}
		if(PlayerProperties.playerHealth <= 0){
			model.animation.Stop (attackAnim.name);
			model.animation.Play (idleAnim.name);
			return ;
		}           
	if(Vector3.Distance (playerForDist.position,enemyForDist.position) > enemyActivationDistance ){
		rigidbody.constraints = RigidbodyConstraints.FreezeAll ;
		return ;
	}     
	rigidbody.constraints = RigidbodyConstraints.FreezeRotation ;
	if(!model.animation.IsPlaying ("Daying_on_belt") || !model.animation.IsPlaying ("Daying_on_back") || !model.animation.IsPlaying ("MG_Die_on_back") || !model.animation.IsPlaying ("MG_Die_on_back") )
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ ;
	// While a death clip plays, the body is frozen entirely and the shared blood-texture flag is
	// cleared.
	if(model.animation.IsPlaying ("Daying_on_belt") || model.animation.IsPlaying ("Daying_on_back") || model.animation.IsPlaying ("MG_Die_on_back") || model.animation.IsPlaying ("MG_Die_on_back") ){
		rigidbody.constraints = RigidbodyConstraints.FreezeAll ;
		MIniTanksBulletCollision.isDrawBloodTexture = false ;
	}
	if(Vector3.Distance (_me.position,player.position) > attackDist ){
		gameObject.rigidbody.useGravity = true ;
		if(!model.animation.IsPlaying ("Daying_on_belt") && !model.animation.IsPlaying ("Daying_on_back") && !model.animation.IsPlaying ("MG_Die_on_back") && !model.animation.IsPlaying ("MG_Die_on_back") ){
			model.animation.Stop (attackAnim.name);
			localSpeed = tempspeed ;
			isZombieHitPlayer = false ;
			// As when chasing elsewhere, a factor of Time.deltaTime * 9 turns about 15% of the
			// remaining angle per frame at 60 fps, and only yaw is kept.
			model.rotation = Quaternion.Slerp(model.rotation ,Quaternion.LookRotation(player.position - model.position),Time.deltaTime * 9f);
			model.eulerAngles = new Vector3(0,model.eulerAngles.y,0);
			Vector3  foward  = model.TransformDirection(0,0,localSpeed);
			rigidbody.MovePosition (new Vector3 (rigidbody.position.x,rigidbody.position.y,rigidbody.position.z) + foward * Time.deltaTime );	
			model.animation.Play (runAnim.name);
			if(!isZombieRun ){
				isZombieRun = true ;
				Invoke ("ZombieRun",0.5f);
			}
		}
	}else if(Vector3.Distance (_me.position,player.position) <= attackDist ){
		// Zeroing speed first makes Attack's MovePosition a pure turn toward the player, with no
		// forward step.
		localSpeed = 0 ;
		if(model.animation.IsPlaying ("Daying_on_belt") || model.animation.IsPlaying ("Daying_on_back") || model.animation.IsPlaying ("MG_Die_on_back") || model.animation.IsPlaying ("MG_Die_on_back") )
			model.animation.Stop (attackAnim.name);
		Attack ();
		rigidbody.constraints = RigidbodyConstraints.FreezeAll ;
	}else {
		model.animation[attackAnim.name].layer = - 1;
		localSpeed = tempspeed ;
	}
}
public virtual void  Attack (){
	if(model.animation.IsPlaying ("Daying_on_belt") || model.animation.IsPlaying ("Daying_on_back") || model.animation.IsPlaying ("MG_Die_on_back") || model.animation.IsPlaying ("hit1") )
		return ;
	model.animation.Play (attackAnim.name);
	// A flame copy is made on every frame Attack gets this far and destroyed 0.007 s later, so it
	// shows for at most about one frame.
	GameObject  newFlame  = (GameObject )Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation);
	Destroy (newFlame,0.007f);
	gameObject.rigidbody.useGravity = true ;
	// On layer 1, attackAnim survives the runAnim Play below if that clip stays on a lower layer,
	// which the IsPlaying check further down depends on.
	model.animation[attackAnim.name].layer = 1 ;
	if(model.animation.IsPlaying ("hit1")){
	}
	model.rotation = Quaternion.Slerp(model.rotation ,Quaternion.LookRotation(player.position - model.position),Time.deltaTime * 9f);
	model.eulerAngles = new Vector3(0,model.eulerAngles.y,0);
	Vector3  foward  = model.TransformDirection(0,0,localSpeed);
	rigidbody.MovePosition (new Vector3 (rigidbody.position.x,rigidbody.position.y,rigidbody.position.z) + foward * Time.deltaTime );	
	model.animation.Play (runAnim.name);
	isZombieRun = false ;
	if(model.animation.IsPlaying (attackAnim.name)){
		Vector3 direction = player.position - transform.position;
		RaycastHit hit;
		// Random.Range(0, 5) gives 0 to 4, so about one hit frame in five takes the flag-and-sound
		// branch.
		int randomHit = Random.Range(0,5);
		// The ray starts 0.5 units above the root and has no length limit. Health drops by 0.8 on
		// every frame the first collider hit is tagged Player or MainCamera, for example 48 per
		// second at 60 fps.
		if(Physics.Raycast(transform.position + new Vector3(0,0.5f,0),direction,out hit)){
			if(hit.collider.tag == "Player" || hit.collider.tag == "MainCamera" )
				PlayerProperties.playerHealth -= 0.8f ;
			// This branch does not check the tag, so it can run whenever the ray hits anything.
			if(randomHit == 0){
				isZombieHitPlayer = true ;
				// The reflected direction feeds only the debug lines, which appear in the editor
				// Scene view.
				Vector3 reflect = hit.point - transform.position;
				reflect = Vector3.Reflect(reflect, hit.normal);
				Debug.DrawLine (transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflect, Color.green);
				// The guard keeps only one ZombieHitPlayer call pending, so the sound plays at
				// most about once per second.
				if(!isZombieHit ){
					isZombieHit = true ;
					Invoke ("ZombieHitPlayer",1.0f);
				}
			}
		}
	}
}
public virtual void  ZombieHitPlayer (){
// The result is 0 or 1, so each attack clip is picked about half the time; clearing isZombieHit
// lets Attack schedule the next sound.
int attackZombieRandomAudio = Random.Range (0,2);
	if(attackZombieRandomAudio == 0)
		audio.PlayOneShot (zombieAttack1,2f);
	else audio.PlayOneShot (zombieAttack2,2f);
	isZombieHit = false ;
}
public virtual void  ZombieRun (){
}
public virtual void  PlayerHit (){
	audio.PlayOneShot (playerHit1,2.0f);
}
public virtual void  ForDrawingBloodTexture (){
	isDrawBloodTexture = false ;
}
public virtual void  Spark (){
// Each call spawns a flame, destroys it almost at once and schedules Spark again in 25 s, so it
// keeps repeating once called.
GameObject  newFlame  = (GameObject )Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation);
	Destroy (newFlame,0.00000007f);
	Invoke ("Spark",25.0f);
}
/// <summary>
/// Plays the clip on a temporary AudioSource at position, and again on this enemy's source at
/// volume 2, destroying the temporary object after clip.length seconds.
/// </summary>
public virtual AudioSource  PlayAudioClip (AudioClip clip ,Vector3  position ,float volume ){
GameObject  go  = new GameObject("One shot audio");
	go.transform.position = position;
AudioSource  source  = (AudioSource )go.AddComponent(typeof(AudioSource));
	source.clip = clip;
	source.volume = volume;
	source.minDistance = 20 ;
	source.Play();
	audio.PlayOneShot (clip,2.0f);
	Destroy (go,clip.length);
	return source;
}
}
