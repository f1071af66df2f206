/*
 * Controls a ground enemy that wakes when the player comes within enemyActivationDistance, chases
 * the player until within attackDist, then stands and fires. Update picks among being hit, frozen,
 * chasing and attacking, judged from distances and the clips playing on model. Attack queues
 * BulletFire, a recurring Spark flash and a delayed attack sound through Invoke. BulletFire shoots
 * one bullet per fireRate and pauses after each 15 shots. The static flags and
 * enemyActivationDistance are shared by every instance.
 */
using UnityEngine;

[System.Serializable]
public class StaticEnemyAI1 : MonoBehaviour {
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
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	public AudioClip enemyDie1;
	public AudioClip enemyDie2;
	public Transform player;
	public Transform model;
	/// <summary>
	/// Own transform, cached in Start; the distance to player is measured from it.
	/// </summary>
	private Transform _me;
	public Transform enemyForDist;
	public Transform playerForDist;
	public Transform checkHitByEnemy;	
	public Transform flamePos;
	private float tempspeed;
	public float localSpeed = 5; 
	public float attackDist = 5;
	private float time = 0;
	private float alpha = 0;
	private bool isZombieHit = false;
	private bool isZombieRun = false;
	[System.NonSerialized]
	public static bool isZombieHitPlayer;
	[System.NonSerialized]
	public static bool isDrawBloodTexture;
	public Texture bloodTexture;
	public GameObject flame;
	public GameObject parachute;
	public PlayerProperties PlayerPropertiesVar;
	public Transform bullet;
	public Transform bulletPosition;
	public AudioClip enemyAudio;
	/// <summary>
	/// Earliest Time.time for the next bullet, moved fireRate ahead after each shot.
	/// </summary>
	private float nextFire = 0.0f;
	private float fireRate = 0.2f;
	private float bulletSpeed = 10;
	/// <summary>
	/// Whole-second time before which Attack queues no BulletFire; set after each burst.
	/// </summary>
	private int stopMiniTankFireing = 0;
	private int countBullets = 0;
	private bool isMachineFire = false;
	public PlayerRotation SPlayerRotation;
	private float damage = 0.5f;
	/// <summary>
	/// Shared by all instances; while playerForDist and enemyForDist are farther apart than this,
	/// the body stays frozen.
	/// </summary>
	[System.NonSerialized]
	public static int enemyActivationDistance = 50;
	
	public virtual void Start ()
	{
		// player is found by object name here, which replaces any Inspector value.
		parachute.gameObject.SetActive(false);
		isDrawBloodTexture = false;
		gameObject.rigidbody.useGravity = true;
		player = GameObject.Find("Player").transform;
		tempspeed = localSpeed;	
		if (!_me) _me=this.transform;
		// The attack clip loops while fighting, and the idle clip plays once each time it is
		// started.
		model.animation[attackAnim.name].wrapMode=WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode=WrapMode.Once;
	}
	
	public virtual void Update () 
	{
		// While a hit or fall clip plays, the rest of Update is skipped; once playerHealth is 0 or
		// below, attack stops and idle plays instead.
		if(model.transform.animation.IsPlaying("hit1")
		|| model.transform.animation.IsPlaying("fallBack")
		|| model.transform.animation.IsPlaying("fallToFace"))
		{
			if(PlayerProperties.playerHealth > 0)
			return;
			else
			{
				model.animation.Stop(attackAnim.name);
				model.animation.Play(idleAnim.name);
				return;
			}
		}
		if(Vector3.Distance(playerForDist.position,enemyForDist.position) <= enemyActivationDistance)
		{
			// Each constraints assignment replaces the one before, so the last one reached in a
			// frame wins.
			rigidbody.constraints=RigidbodyConstraints.FreezePositionY;
			
			if(!model.animation.IsPlaying("Daying_on_belt")
			|| !model.animation.IsPlaying("Daying_on_back")
			|| !model.animation.IsPlaying("MG_Die_on_back")
			|| !model.animation.IsPlaying("MG_Die_on_back"))
			rigidbody.constraints=RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			// While a death clip plays, the body is locked and the shared blood-texture flag on
			// MIniTanksBulletCollision is cleared.
			if(model.animation.IsPlaying("Daying_on_belt")
			|| model.animation.IsPlaying("Daying_on_back")
			|| model.animation.IsPlaying("MG_Die_on_back")
			|| model.animation.IsPlaying("MG_Die_on_back"))
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				MIniTanksBulletCollision.isDrawBloodTexture=false;
			}
			
			if(Vector3.Distance(_me.position, player.position) > attackDist)
			{
				gameObject.rigidbody.useGravity = true;
				if(!model.animation.IsPlaying("Daying_on_belt")
				&& !model.animation.IsPlaying("Daying_on_back")
				&& !model.animation.IsPlaying("MG_Die_on_back")
				&& !model.animation.IsPlaying("MG_Die_on_back"))
				{
					model.animation.Stop(attackAnim.name);
					// Chasing restores the speed saved in Start, since the attack branch zeroes
					// localSpeed.
					localSpeed = tempspeed;
					StaticEnemyAI1.isZombieHitPlayer = false;
					// Slerp by Time.deltaTime * 9 turns a share of the remaining angle each frame,
					// 0.15 of it at 60 fps.
					model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
					model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
				    Vector3 forward = model.TransformDirection(new Vector3(0, 0, localSpeed));
					rigidbody.MovePosition (new Vector3(rigidbody.position.x, rigidbody.position.y, rigidbody.position.z) + forward * Time.deltaTime);
					
					model.animation.Play(runAnim.name);
				
					// The flag keeps ZombieRun from being queued every frame; Attack clears it so
					// the next chase can queue it again.
					if(!isZombieRun)
					{		
						isZombieRun = true;
						Invoke("ZombieRun",0.5f);
					}
				}
			}
			else if(Vector3.Distance(_me.position, player.position) <= attackDist)
			{			
				// With localSpeed 0, the move step inside Attack is a zero vector, and FreezeAll
				// afterwards holds the body in place.
				localSpeed = 0;
				if(model.animation.IsPlaying("Daying_on_belt")
				|| model.animation.IsPlaying("Daying_on_back")
				|| model.animation.IsPlaying("MG_Die_on_back")
				|| model.animation.IsPlaying("MG_Die_on_back"))
				model.animation.Stop(attackAnim.name);
				Attack();
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				
			}
			else
			{
				model.animation[attackAnim.name].layer= -1;
				localSpeed = tempspeed;
			}
		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		
	}
	
	public virtual void Attack ()
	{		
		// BulletFire is queued before the death and hit check below, so it repeats that check
		// itself.
		if(Time.time > stopMiniTankFireing)
		Invoke("BulletFire",0);
		if(model.animation.IsPlaying("Daying_on_belt")
		|| model.animation.IsPlaying("Daying_on_back")
		|| model.animation.IsPlaying("MG_Die_on_back")
		|| model.animation.IsPlaying("hit1"))
		return;
        model.animation.Play(attackAnim.name);
		// Spark is queued only when none is pending, and each Spark reschedules itself every
		// 25 s, so one flash chain runs.
		if(!IsInvoking("Spark"))
		Invoke("Spark",0.5f);
		gameObject.rigidbody.useGravity = true;
        model.animation[attackAnim.name].layer = 1;
        
        
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		Vector3 forward = model.TransformDirection(new Vector3(0, 0, localSpeed));
		rigidbody.MovePosition (new Vector3(rigidbody.position.x, rigidbody.position.y, rigidbody.position.z) + forward * Time.deltaTime);
		
		model.animation.Play(runAnim.name);
		isZombieRun = false;
		// The flag lets at most one ZombieHitPlayer wait; that call clears it, so an attack sound
		// can follow about every 1.2 s while attacking.
		if(!isZombieHit)
		{
			isZombieHit = true;
			Invoke("ZombieHitPlayer",1.2f);
		}
	}
	
	public virtual void ZombieHitPlayer ()
	{
		int randSound = Random.Range(0,2);    // Select Randon between 0 and 1 
		// Each of the two attack clips is equally likely, played at volume scale 2.
		if(randSound==0)
		audio.PlayOneShot(zombieAttack1,2); 
		else
		audio.PlayOneShot(zombieAttack2,2); 
		isZombieHit = false;
	}
	public virtual void ZombieRun ()
	{
	}
	
	public virtual void PlayerHit ()
	{		
		audio.PlayOneShot(playerHit1,2);		
	}
	public virtual void Spark ()
	{		
		GameObject obj = Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation) as GameObject;				
		// The delay is far below one frame, so the flame is removed right after it appears.
		Destroy(obj, 0.00000007f);
		print("Spark");
		Invoke("Spark",25);
	}
	
	public virtual AudioSource PlayAudioClip (AudioClip clip, Vector3 position, float volume)
	{
		// A temporary object at position carries its own AudioSource with minDistance 20; the clip
		// also plays through this object's source, and the temporary object is destroyed after
		// clip.length seconds.
		GameObject go = new GameObject ("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20;
		source.Play ();		
		audio.PlayOneShot(clip,2);
		Destroy (go, clip.length);
		return source;
	}
	public virtual void BulletFire ()
    {
		if(model.animation.IsPlaying("Daying_on_belt")
		|| model.animation.IsPlaying("Daying_on_back")
		|| model.animation.IsPlaying("MG_Die_on_back")
		|| model.animation.IsPlaying("hit1"))
		return;
       
        // Shots are throttled to one per fireRate, 0.2 s, so calls in between do nothing.
        if (Time.time > nextFire)
        {
            isMachineFire=true;
            Transform instantiatedBullet = Instantiate (bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
            // Local velocity is (-4, 0, 110): mostly forward with a small sideways drift.
            instantiatedBullet.rigidbody.velocity = transform.TransformDirection (new Vector3(-4,0,bulletSpeed+100));
            // Ignoring collision with the shooter keeps the new bullet from striking its own
            // collider.
            Physics.IgnoreCollision (instantiatedBullet.collider,collider);
            // Each bullet is removed 2.5 s after firing whether or not it hit anything.
            Destroy (instantiatedBullet.gameObject, 2.5f);
           
            nextFire = Time.time + fireRate;
            countBullets=countBullets+1;
        	// After the 15th shot the count resets; at Time.time 10.6 the pause ends at (int)13.6
        	// = 13, so Attack queues BulletFire again once Time.time passes 13.
        	if(countBullets > 14)
        	{
        		countBullets=0;
        		stopMiniTankFireing=(int)(3+Time.time);
        		isMachineFire=false;
    		}
		}
    }
	
	public virtual void Main () {}
}
