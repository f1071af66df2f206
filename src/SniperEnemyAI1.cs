/*
 * Drives a sniper enemy each frame from Update. It checks the pause flag and player health, then
 * compares the enemy-to-player distance with enemyActivationDistance and sniperOutRange, and
 * _me-to-player with attackDist, to choose among an aim pose, a ready pose and an attack. Attack
 * runs every frame while the player is in range. It turns the model toward the player and uses
 * Invoke to start a repeating Spark flame, a sound one second later and BulletFire. BulletFire
 * shares nextFire, countBullets and stopMiniTankFireing with Attack to space shots and pause
 * between bursts. Start must run before Update, since it fills player, _me and tempspeed.
 */
using UnityEngine;

[System.Serializable]
public class SniperEnemyAI1 : MonoBehaviour
{
	public AnimationClip walkAnim;

	public AnimationClip runAnim;

	public AnimationClip pointingGunAnim;

	public AnimationClip fireStandingAnim;

	public AnimationClip fireWalkingAnim;

	public AnimationClip fireRunningAnim;

	public AnimationClip fireSittingAnim;

	public AnimationClip fromStandToSquatAnim;

	public AnimationClip fromSquatToStandAnim;

	public AnimationClip dyingOnBackAnim;

	public AnimationClip dyingOnBeltAnim;

	public AnimationClip idleAnim;

	public AnimationClip attackAnim;

	public AnimationClip fireReadyAnim;

	public GameObject damageGO;

	private float nextFire;

	private float fireRate;

	public Transform bullet;

	public Transform bulletPosition;

	private float bulletSpeed;

	public AudioClip enemyAudio;

	/// <summary>
	/// A whole-second time before which Attack does not call BulletFire; it is set after each burst
	/// of 15 shots.
	/// </summary>
	private int stopMiniTankFireing;

	/// <summary>
	/// Counts the shots in the current burst and goes back to zero when it passes 14.
	/// </summary>
	private int countBullets;

	private bool isMachineFire;

	public PlayerRotation SPlayerRotation;

	public AudioClip zombieFootStep;

	public AudioClip zombieAttack1;

	public AudioClip zombieAttack2;

	public AudioClip playerHit1;

	public AudioClip playerHit2;

	public Transform player;

	public Transform model;

	private Transform _me;

	public Transform enemyForDist;

	public Transform playerForDist;

	public Transform checkHitByEnemy;

	public Transform flamePos;

	/// <summary>
	/// Copy of localSpeed taken in Start, which Update restores once the player is beyond
	/// attackDist.
	/// </summary>
	private float tempspeed;

	public float localSpeed = 5f;

	public float attackDist = 5;

	private float time;

	private float alpha;

	public float sniperOutRange;

	private bool isZombieHit;

	private bool isZombieRun;

	public static bool isZombieHitPlayer;

	public bool isDrawBloodTexture;

	/// <summary>
	/// These statics are shared by every instance, so any enemy's Start or StartOldCamera changes
	/// them for all.
	/// </summary>
	public static bool isCameraChange;

	public static bool enemiesStop;

	public Texture bloodTexture;

	public int enemyActivationDistance = 30;

	public GameObject flame;

	public GameObject camera1;

	public PlayerProperties PlayerPropertiesVar;

	private float damage = 0.5f;

	/// <summary>
	/// Sets the same defaults as the field initializers; Unity then replaces public fields such as
	/// localSpeed and attackDist with any values serialized in the inspector.
	/// </summary>
	public SniperEnemyAI1()
	{
		fireRate = 0.2f;
		bulletSpeed = 10f;
		localSpeed = 5f;
		attackDist = 5;
		enemyActivationDistance = 30;
		damage = 0.5f;
	}

	public virtual void Start()
	{
		isCameraChange = true;
		enemiesStop = false;
		// If no object named Player exists, Find returns null and this line throws.
		player = GameObject.Find("Player").transform;
		tempspeed = localSpeed;
		if (!_me)
			_me = transform;
		// Attack and the ready pose loop while they are replayed each frame, and idle plays once
		// after the player dies.
		model.animation[fireReadyAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
	}

	public virtual void Update()
	{
		if (PlayerFire.isPause)
		{
			model.animation.Stop();
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			return;
		}

		// Once the player is dead, the enemy stops attacking and returns each frame before any
		// range check.
		if (PlayerProperties.playerHealth <= 0)

		{
			model.animation.Stop(attackAnim.name);
			model.animation.Play(idleAnim.name);
			return;
		}
		// The empty branch skips the whole block beyond enemyActivationDistance; the pose for that
		// case is set in the else after the block.
		if (Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance)
		{
		}
		else
		{
			if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= sniperOutRange)
			{
				if (!model.transform.animation.IsPlaying(dyingOnBackAnim.name) || !model.transform.animation.IsPlaying(dyingOnBeltAnim.name))
					rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
				// If a dying clip plays, the body is frozen completely, overriding the constraint
				// set just above.
				if (model.transform.animation.IsPlaying(dyingOnBackAnim.name) || model.transform.animation.IsPlaying(dyingOnBeltAnim.name))
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;

				// While the aiming clips play, they are stopped before the attack, as the block
				// below replays pointingGunAnim each frame.
				if (model.transform.animation.IsPlaying(pointingGunAnim.name) || model.transform.animation.IsPlaying(fireReadyAnim.name))
				{
					model.animation.Stop(pointingGunAnim.name);
					model.animation.Stop(fireReadyAnim.name);
				}
				{
					// attackDist is measured from _me to player, while the outer checks use the
					// two ForDist transforms.
					if (Vector3.Distance(_me.position, player.position) <= attackDist)
					{
						localSpeed = 0;
						if (!model.animation.IsPlaying("Daying_on_belt") && !model.animation.IsPlaying("Daying_on_back"))
							Attack();

						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
					else
					{
						// Beyond attackDist the attack clip drops to layer -1, below the aim clip
						// on layer 2.
						model.animation[attackAnim.name].layer = -1;
						localSpeed = tempspeed;
					}
				}
			}
		}
		// Runs after the block above in the same frame, so the aim clip is replayed here even
		// after it was stopped there.
		if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
		{
			if (Vector3.Distance(_me.position, player.position) <= sniperOutRange)
			{
				model.animation[pointingGunAnim.name].layer = 2;
				if (!model.animation.IsPlaying("Daying_on_back"))
					model.animation.Play(pointingGunAnim.name);
			}
		}
		else
		{
			// Beyond activation distance the enemy is frozen and loops the ready pose on layer 3.
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			model.animation[fireReadyAnim.name].layer = 3;
			if (!model.animation.IsPlaying("Daying_on_back"))
				model.animation.Play(fireReadyAnim.name);
		}
	}

	public virtual void Attack()
	{
		// While a hit or fall clip plays, nothing is scheduled: no shots, sparks or sound.
		if (model.animation.IsPlaying("fallBack") || model.animation.IsPlaying("fallToFace") || model.animation.IsPlaying("hit1"))
			return;

		model.animation.Play(attackAnim.name);

		// Attack runs every frame while in range; a Spark is queued only when none is pending,
		// and each Spark queues another one 25 seconds later.
		if (!IsInvoking("Spark"))
			Invoke("Spark", 0.5f);

		// Because stopMiniTankFireing holds whole seconds, a burst ending at Time.time 12.7 stores
		// 15, and firing resumes only after 15.0.
		if (Time.time > stopMiniTankFireing)
			Invoke("BulletFire", 0);

		model.animation[attackAnim.name].layer = 1;

		// The Slerp moves part of the way each frame, about 15 percent at 60 fps with deltaTime*9.
		// Pitch and roll are then dropped so the model stays upright.
		model.rotation = UnityEngine.Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		isZombieRun = false;
		// isZombieHit keeps at most one ZombieHitPlayer pending and is cleared when that call runs
		// a second later.
		if (!isZombieHit)
		{
			isZombieHit = true;
			Invoke("ZombieHitPlayer", 1);
		}

		damageGO.SetActive(true);
	}

	public virtual void ZombieHitPlayer()
	{
		// The int overload of Random.Range excludes 2, so each of the two clips has an even
		// chance, played at volume scale 2.
		int randomaudio = Random.Range(0, 2);
		if (randomaudio == 0)
			audio.PlayOneShot(zombieAttack1, 2f);
		else
			audio.PlayOneShot(zombieAttack2, 2f);
		isZombieHit = false;
	}

	public virtual void ZombieRun()
	{
	}

	public virtual void PlayerHit()
	{
		audio.PlayOneShot(playerHit1, 2f);
	}

	public virtual void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}

	public virtual void Spark()
	{
		// The flame is destroyed after a near-zero delay, so it shows only briefly at flamePos.
		GameObject flameIns = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

		Destroy(flameIns, 0.00000007f);
		Invoke("Spark", 25f);


	}

	public virtual void StartOldCamera()
	{
		// Clears isCameraChange for every instance and keeps enemiesStop false.
		isCameraChange = false;
		enemiesStop = false;
		print("camera changed");
	}

	public virtual void BulletFire()
	{
		// nextFire limits shots to one per fireRate (0.2 s), however often Attack calls this.
		if (Time.time > nextFire)
		{
			isMachineFire = true;
			Transform shootObj = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
			
			// The velocity is built in this transform's local space, 110 forward (bulletSpeed 10
			// plus 100) and 37 down, then turned into world space.
			shootObj.rigidbody.velocity = transform.TransformDirection(new Vector3(0, -37, bulletSpeed + 100));
			// The bullet ignores this enemy's own collider so it does not strike the shooter.
			Physics.IgnoreCollision(shootObj.collider, collider, true);
			Destroy(shootObj.gameObject, 2.5f);
			nextFire = Time.time + fireRate;
			countBullets++;
			// The 15th shot ends a burst. stopMiniTankFireing becomes three seconds ahead, cut to
			// a whole second, so the pause lasts more than two and at most three seconds.
			if (countBullets > 14)
			{
				countBullets = 0;
				stopMiniTankFireing = (int)(3 + Time.time);
				isMachineFire = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
