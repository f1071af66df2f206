/*
 * Drives an enemy that chases the object named "Player" and shoots at it. Each Update first
 * freezes the rigidbody and returns when a global stop or pause flag is set, when the player's
 * health is zero, or when the player is beyond the shared activation distance. Otherwise it turns
 * the model toward the player and moves forward while the player is farther than attackDist.
 * Inside that range it calls Attack, which turns in place, plays the attack clip and requests
 * bursts from BulletFire. Timed effects (Spark, ZombieHitPlayer, ZombieRun) run through Invoke,
 * with flags limiting how often they are rescheduled.
 */
using UnityEngine;

[System.Serializable]
public class StaticEnemyAI :  MonoBehaviour {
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
public Transform bullet ;
public Transform bulletPosition ;

public AudioClip enemyAudio ;
/// <summary>
/// Earliest Time.time at which BulletFire may spawn the next bullet; advanced by fireRate after
/// each shot.
/// </summary>
float nextFire ;
float fireRate  = 0.2f ;
float bulletSpeed  = 10.0f ;
/// <summary>
/// Whole-second Time.time until which Attack does not request BulletFire; set after every 15th
/// bullet.
/// </summary>
int stopMiniTankFireing ;
/// <summary>
/// Bullets fired in the current burst; goes back to 0 once it passes 14.
/// </summary>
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
public Transform flamePos ;
/// <summary>
/// Copy of the inspector localSpeed taken in Start, restored whenever the enemy resumes chasing
/// after Update has zeroed localSpeed in attack range.
/// </summary>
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
[System.NonSerialized]
public static int enemyActivationDistance = 500 ;
public GameObject flame ;
public PlayerProperties PlayerPropertiesVar ;
public virtual void  Start (){
	gameObject.rigidbody.useGravity = true ;
	// Find matches the exact object name, so an object called "Player" must exist when Start runs,
	// or reading .transform throws.
	player = GameObject.Find ("Player").transform ;
	tempspeed = localSpeed ;
	if(!_me )
		_me = transform;
	// The looping attack clip keeps playing while Attack re-plays it each frame, and the idle clip
	// plays once when the player dies.
	model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
	model.animation[idleAnim.name].wrapMode = WrapMode.Once;
}
public virtual void  Update (){
	// Either global flag freezes the rigidbody and halts every clip, so the enemy stays exactly in
	// place until the flag clears.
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
	if(Vector3.Distance (playerForDist.position,enemyForDist.position) > StaticEnemyAI.enemyActivationDistance ){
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
			// The Slerp factor Time.deltaTime * 9 closes about 15% of the remaining turn per frame
			// at 60 fps (0.0167 * 9 ≈ 0.15). Pitch and roll are then zeroed so the model only
			// yaws, and the forward step of localSpeed units per second moves the default 5 about
			// 0.083 units per frame.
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
		// Speed is zeroed before Attack, so Attack's MovePosition adds no displacement and only
		// the turn toward the player takes effect; the body is frozen after Attack returns.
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
	// BulletFire is requested through Invoke only once Time.time passes the burst pause that
	// BulletFire itself sets.
	if(Time.time > stopMiniTankFireing )
		Invoke ("BulletFire",0f);
	// Hit and death clips block the rest of Attack, but BulletFire has already been requested
	// above and applies the same check itself.
	if(model.animation.IsPlaying ("Daying_on_belt") || model.animation.IsPlaying ("Daying_on_back") || model.animation.IsPlaying ("MG_Die_on_back") || model.animation.IsPlaying ("hit1") )
		return ;
	model.animation.Play (attackAnim.name);
	if(!IsInvoking ("Spark"))
		Invoke ("Spark",0.5f);
	gameObject.rigidbody.useGravity = true ;
	// Putting attackAnim on layer 1 means the later Play of runAnim, which by default stops only
	// clips in its own layer, leaves the attack playing with blend priority while runAnim stays on
	// a lower layer.
	model.animation[attackAnim.name].layer = 1 ;
	if(model.animation.IsPlaying ("hit1")){
	}
	model.rotation = Quaternion.Slerp(model.rotation ,Quaternion.LookRotation(player.position - model.position),Time.deltaTime * 9f);
	model.eulerAngles = new Vector3(0,model.eulerAngles.y,0);
	Vector3  foward  = model.TransformDirection(0,0,localSpeed);
	rigidbody.MovePosition (new Vector3 (rigidbody.position.x,rigidbody.position.y,rigidbody.position.z) + foward * Time.deltaTime );	
	model.animation.Play (runAnim.name);
	isZombieRun = false ;
	// isZombieHit stays true until ZombieHitPlayer runs 1.2 s later, so during a continuous attack
	// the attack sound plays at most about once per 1.2 s.
	if(!isZombieHit ){
		isZombieHit = true ;
		Invoke ("ZombieHitPlayer",1.2f);
	}
}
public virtual void  ZombieHitPlayer (){
// Integer Random.Range excludes the upper bound, so this gives 0 or 1 and each clip plays about
// half the time; clearing isZombieHit then lets Attack schedule the next sound.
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
// Spawns the flame prefab at flamePos and destroys the copy after a near-zero delay.
GameObject  newFlame  = (GameObject )Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation);
	Destroy (newFlame,0.00000007f);
	// Each call schedules the next one, so once started Spark repeats every 25 s; Attack starts
	// it only when no call is pending.
	Invoke ("Spark",25.0f);
}
/// <summary>
/// Creates a temporary object with its own AudioSource at position and plays the clip there at the
/// given volume. It also plays the clip on this enemy's AudioSource at volume 2, and destroys the
/// temporary object after clip.length seconds, so the returned source is only usable until then.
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
public virtual void  BulletFire (){
	if(model.animation.IsPlaying ("Daying_on_belt") || model.animation.IsPlaying ("Daying_on_back") || model.animation.IsPlaying ("MG_Die_on_back") || model.animation.IsPlaying ("hit1") )
		return ;
// With fireRate 0.2, at most five bullets leave per second. After the 15th bullet,
// stopMiniTankFireing becomes the truncated Time.time + 3: at Time.time 12.7 that is 15, so Attack
// stops requesting fire for 2.3 s, and truncation keeps the pause between 2 and 3 s.
if(Time.time > nextFire ){
	isMachineFire = true ;
Transform  Instance_bullet  = Instantiate(bullet , bulletPosition.position, bulletPosition.rotation) as Transform ;
		// Velocity (-4, 0, 110) is in the root transform's local axes, not the model's. Ignoring
		// collision with this enemy's own collider stops the bullet from hitting its shooter at
		// spawn, and the bullet is destroyed after 2.5 s.
		Instance_bullet.rigidbody.velocity = transform.TransformDirection (new Vector3(-4,0,  bulletSpeed + 100f));
		Physics.IgnoreCollision(Instance_bullet.collider, collider);
		Destroy(Instance_bullet.gameObject , 2.5f);
		nextFire = Time.time + fireRate;
		countBullets += 1;
		if(countBullets > 14){
		countBullets = 0 ;    
		stopMiniTankFireing = (int )(3 + Time.time) ;
		isMachineFire = false ;
		}
		}
}
}
