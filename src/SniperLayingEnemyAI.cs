/*
 * Drives a sniper enemy that holds a ready pose and fires in bursts. Each frame Update checks
 * pause and player health and turns damageGO off. It then compares the enemy-to-player distance
 * with enemyActivationDistance, sniperOutRange and attackDist to choose between attacking and the
 * ready pose. Attack turns the model toward the player, sets damageGO on and uses Invoke for a
 * repeating Spark flame, a sound one second later and BulletFire. Later in the same Update, the
 * damageGO state set by Attack keeps the ready pose from replacing the attack clip. Two collider
 * methods reshape the capsule for an upright or a flat pose.
 */
using UnityEngine;

[System.Serializable]
public class SniperLayingEnemyAI : MonoBehaviour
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

	public AnimationClip fromStandToLaydownAnim;

	public AnimationClip fromLaydownToStandAnim;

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

	public bool isLayingDown;

	public Texture bloodTexture;

	public int enemyActivationDistance = 30;

	public GameObject flame;

	public PlayerProperties PlayerPropertiesVar;

	private float damage = 0.5f;

	/// <summary>
	/// Sets the same defaults as the field initializers; Unity then replaces public fields such as
	/// localSpeed and attackDist with any values serialized in the inspector.
	/// </summary>
	public SniperLayingEnemyAI()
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
		// If no object named Player exists, Find returns null and this line throws.
		player = GameObject.Find("Player").transform;
		tempspeed = localSpeed;
		if (!_me)
			_me = transform;
		// The ready and attack clips loop while they are replayed each frame. Idle and both
		// laydown transitions play once.
		model.animation[fireReadyAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		model.animation[fromStandToLaydownAnim.name].wrapMode = WrapMode.Once;
		model.animation[fromLaydownToStandAnim.name].wrapMode = WrapMode.Once;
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

		// Once the player is dead, the enemy stops attacking, shows idle and returns before
		// damageGO or any range check.
		if (PlayerProperties.playerHealth <= 0)
		{
			model.animation.Stop(attackAnim.name);
			model.animation.Play(idleAnim.name);
			return;
		}
		// The damage object is on only in a frame in which Attack runs.
		damageGO.SetActive(false);
		// The empty branch skips the whole block beyond enemyActivationDistance. In this class no
		// pose is set for that case.
		if (Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance)
		{
		}
		else
		{
			if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= sniperOutRange)
			{
				if (!model.transform.animation.IsPlaying(dyingOnBackAnim.name) || !model.transform.animation.IsPlaying(dyingOnBeltAnim.name))
					rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
				// A dying clip freezes the body and clears the static isDrawBloodTexture flag of
				// MIniTanksBulletCollision, which every user of that class shares.
				if (model.transform.animation.IsPlaying(dyingOnBackAnim.name) || model.transform.animation.IsPlaying(dyingOnBeltAnim.name))
				{
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					MIniTanksBulletCollision.isDrawBloodTexture = false;
				}
				else
				{
					// The attack branch is reached only when no dying clip plays. Its distance is
					// measured from _me to player, not between the ForDist transforms.
					if (Vector3.Distance(_me.position, player.position) <= attackDist)
					{
						localSpeed = 0;
						if (!model.animation.IsPlaying("Daying_lying"))
							Attack();

						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
					else
					{
						// Beyond attackDist the attack clip drops to layer -1, below the ready
						// pose on layer 3.
						model.animation[attackAnim.name].layer = -1;
						localSpeed = tempspeed;
					}
				}
			}
		}
		if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
		{
			if (Vector3.Distance(_me.position, player.position) <= sniperOutRange)
			{
				// Within range the enemy is always frozen and kept in the upright capsule. The
				// ready pose goes on layer 3, above the attack on layer 1, so it plays only in a
				// frame in which Attack has not turned the damage object on.
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				VerticleCollider();
				model.animation[fireReadyAnim.name].layer = 3;
				if (!model.animation.IsPlaying("Daying_lying") && !damageGO.active)
					model.animation.Play(fireReadyAnim.name);
			}
		}
	}

	public virtual void Attack()
	{
		// In these states Attack returns with no effect, so damageGO stays off and the ready pose
		// may play later in the frame.
		if (model.animation.IsPlaying("Daying_lying") || model.animation.IsPlaying("fallToFace") || model.animation.IsPlaying("hit1"))
			return;
		model.animation.Play(attackAnim.name);
		if (!IsInvoking("Spark"))
			Invoke("Spark", 0.5f);

		// The ready loop is stopped so that only the attack clip shows while the enemy fires.
		if (model.animation.IsPlaying(fireReadyAnim.name))
			model.animation.Stop(fireReadyAnim.name);

		// Because stopMiniTankFireing holds whole seconds, a burst ending at Time.time 12.7 stores
		// 15, and firing resumes only after 15.0.
		if (Time.time > stopMiniTankFireing)
			Invoke("BulletFire", 0);

		model.animation[attackAnim.name].layer = 1;

		// The Slerp moves part of the way each frame, about 15 percent at 60 fps with deltaTime*9.
		// Pitch and roll are then dropped so the model stays upright.
		model.rotation = UnityEngine.Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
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

	public virtual void islayingDownUpdate()
	{
		// Resets isLayingDown, which no other method in this class sets.
		isLayingDown = false;
	}

	/// <summary>
	/// Lays the capsule along local Z (direction 2), with its center lowered to y 0.28 and moved to
	/// x 0.2. Radius 0.3 and height 1.93 stay as in the upright shape.
	/// </summary>
	public virtual void HorizontelCollider()
	{
		// With no CapsuleCollider present, the as cast gives null and the assignments below throw.
		CapsuleCollider ca = GetComponent(typeof(CapsuleCollider)) as CapsuleCollider;
		ca.direction = 2;
		// center is a Vector3 copy, so it is changed and then written back to take effect.
		Vector3 center = ca.center;
		center.x = 0.2f;
		center.y = 0.28f;
		center.z = 0.12f;
		ca.center = center;
		ca.radius = 0.3f;
		ca.height = 1.93f;
	}

	/// <summary>
	/// Stands the capsule along local Y (direction 1), with its center at y 0.88 and x 0.02.
	/// </summary>
	public virtual void VerticleCollider()
	{
		CapsuleCollider ca = GetComponent(typeof(CapsuleCollider)) as CapsuleCollider;
		ca.direction = 1;
		Vector3 center = ca.center;
		center.x = 0.02f;
		center.y = 0.88f;
		center.z = 0.12f;
		ca.center = center;
		ca.radius = 0.3f;
		ca.height = 1.93f;
	}

	public virtual void Spark()
	{
		// The flame is destroyed after a near-zero delay, so it shows only briefly at flamePos.
		GameObject flameIns = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

		Destroy(flameIns, 0.00000007f);
		print("Spark");
		// Each Spark schedules another one 25 seconds later; Attack starts a chain only when
		// none is pending.
		Invoke("Spark", 25f);
	}

	public virtual void BulletFire()
	{
		// Unlike Attack, this also checks fallBack, so a BulletFire that is already invoked skips
		// its shot while that clip plays.
		if (model.animation.IsPlaying("fallBack") || model.animation.IsPlaying("fallToFace") || model.animation.IsPlaying("hit1"))
			return;

		// nextFire limits shots to one per fireRate (0.2 s), however often Attack calls this.
		if (Time.time > nextFire)
		{
			isMachineFire = true;
			Transform shootObj = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
			
			// The velocity is built in this transform's local space, 110 forward and 38 down, then
			// turned into world space.
			shootObj.rigidbody.velocity = transform.TransformDirection(new Vector3(0, -38, bulletSpeed + 100));
			Physics.IgnoreCollision(shootObj.collider, collider, true);
			Destroy(shootObj.gameObject, 2.5f);
			nextFire = Time.time + fireRate;
			countBullets++;
			// The 15th shot ends a burst, and firing pauses for more than two and at most three
			// seconds because stopMiniTankFireing is cut to a whole second.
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
