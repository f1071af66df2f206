/*
 * Drives a zombie that chases the player and attacks at close range. Each frame Update takes one
 * branch: it stops animation while PlayerFire.isPause is set, idles once
 * PlayerProperties.playerHealth reaches zero, freezes in place beyond zombieActivationDistance,
 * and otherwise walks toward player or calls Attack within attackDist. Attack raycasts toward the
 * main camera, lowers health on a hit, and on a one-in-five roll schedules ZombieHitPlayer to play
 * a random attack sound. The flags isZombieHit and isZombieRun stop the delayed calls from being
 * queued again before they run.
 */
using System;
using UnityEngine;

[Serializable]
public class ZombiesAI : MonoBehaviour
{
	public float attackDist = 5;
	public Transform player;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	public Transform model;
	private Transform _me;
	public Transform zombieForDist;
	public Transform playerForDist;
	private float tempspeed;
	public int zombieActivationDistance= 30;
	public float localSpeed = 5.0f;
	private bool isZombieHit = false;
	private bool isZombieRun = false;
	[NonSerialized]
	public static bool isZombieHitPlayer = false;
	public bool isDrawBloodTexture=false;
	public Texture bloodTexture;
	private float time;
	private float alpha;
	public PlayerProperties PlayerPropertiesVar;
	private float damage = 0.5f;

	public virtual void  Start()
	{
		// Start needs an object named Player in the scene; its transform is what the zombie chases
		// and measures attackDist against.
		player = GameObject.Find("Player").transform;
		// tempspeed keeps the configured speed so walking can restore it after an attack sets
		// localSpeed to zero.
		tempspeed = localSpeed;

		if (!_me)
			_me = transform;

		// Walk and attack clips repeat while played; the idle clip plays once and stops.
		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
	}

	public virtual void  Update()
	{
		//animation check
		//pausing animation
		if(PlayerFire.isPause ==true)
		{
			model.animation.Stop();
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		}
		else if(PlayerProperties.playerHealth <=0) //Playerhealth
		{
			model.animation.Stop(attackAnim.name);
			model.animation.Play(idleAnim.name);
	 	}
		else if(Vector3.Distance(playerForDist.position,zombieForDist.position) <= zombieActivationDistance) //player and zombie distance
		{
			if(!model.transform.animation.IsPlaying("fallBack") || !model.transform.animation.IsPlaying("fallToFace"))
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			}

			// Runs after the check above, so while either fall clip plays the zombie ends up with
			// Y rotation and X and Z position frozen.
			if( model.transform.animation.IsPlaying("fallBack")|| model.transform.animation.IsPlaying("fallToFace"))
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			}


			if(Vector3.Distance(_me.position, player.position) > attackDist) //checking for attackdistance
			{
				// Walking is skipped while a hit or fall clip plays, so those animations finish
				// without the zombie sliding.
				if(!model.transform.animation.IsPlaying("hit1") && !model.transform.animation.IsPlaying("fallBack") && !model.transform.animation.IsPlaying("fallToFace"))
				{
					model.animation.Stop(attackAnim.name);

					//Walking logic
					Vector3 localPos = rigidbody.transform.localPosition;
					localPos.y = 0;
					rigidbody.transform.localPosition = localPos;
					localSpeed = tempspeed;
					isZombieHitPlayer = false;

					// Turns Time.deltaTime*9 of the remaining angle toward the player per frame;
					// at 0.02 s per frame each step covers 18 percent.
					_me.rotation = Quaternion.Slerp(_me.rotation, 
							Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9);

					// Only yaw is kept, so the zombie stays upright when the player is above or
					// below it.
					_me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);

					// localSpeed along the zombie's forward axis in world space, then scaled by
					// deltaTime so it becomes units per second.
					Vector3 moveDirection = _me.TransformDirection(0, 0, localSpeed);
					 
					rigidbody.MovePosition(new Vector3(rigidbody.position.x, rigidbody.position.y, rigidbody.position.z)
							+ moveDirection * Time.deltaTime);

					model.animation.Play(moveAnim.name);

					// isZombieRun stops ZombieRun from being scheduled every frame; Attack clears
					// it.
					if(!isZombieRun)
					{
						isZombieRun = true;
						Invoke ("ZombieRun", 0.5f);
					}

				}
			}
			else if(Vector3.Distance(_me.position, player.position) <= attackDist)
			{
				// The walking branch restores tempspeed when the player moves back out of range.
				localSpeed = 0;
				Attack();
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

			}
			else
			{
				model.animation[attackAnim.name].layer =  - 1;
				localSpeed= tempspeed;
			}


		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

		}



	}



	public virtual void  Attack()
	{
		// Attack does nothing while a fall or hit clip plays.
		if( model.animation.IsPlaying("fallBack")|| model.animation.IsPlaying("fallToFace") || model.animation.IsPlaying("hit1"))
			return;

		model.animation.Play(attackAnim.name);
		model.animation[attackAnim.name].layer = 1;
		if(model.animation.IsPlaying("hit1"))
		{
		}

		isZombieRun = false;
		if( model.animation.IsPlaying(attackAnim.name))
		{
			//check if the 	player is within distance for being hit
			Vector3 fwd = (Camera.main.transform.position - transform.position);
			RaycastHit hit = new RaycastHit();
			// Integer Range excludes the upper bound, giving 0 to 4, so 0 comes up one time in
			// five.
			int zombieAttackSound = UnityEngine.Random.Range(0,5);


			if(Physics.Raycast(transform.position,fwd,out hit))
			{
				// Health drops 2.5 on every frame the ray hits, since Update calls Attack each
				// frame within attackDist.
				if(hit.collider.tag == "Player" || hit.collider.tag =="MainCamera")
					PlayerProperties.playerHealth -= 2.5f;

				if(zombieAttackSound == 0)
				{
					isZombieHitPlayer = true;
					// The incoming direction and its reflection about the hit normal are only
					// drawn as editor debug lines.
					Vector3 	inc = hit.point - this.transform.position;
					Vector3 reflect = Vector3.Reflect(inc, hit.normal);
					Debug.DrawLine(transform.position, hit.point, Color.red);
					Debug.DrawRay(hit.point, reflect, Color.green);

					// isZombieHit stays true until ZombieHitPlayer runs, so at most one delayed
					// attack sound is pending.
					if(!isZombieHit)
					{
						isZombieHit = true;
						Invoke ("ZombieHitPlayer",0.5f);
					}
				}

			}

		}
	}



	public virtual void  ZombieHitPlayer()
	{
		// Range(0, 2) returns 0 or 1, picking either attack clip with equal chance, played at
		// volume scale 2.
		int randSound = UnityEngine.Random.Range(0, 2);
		if(randSound == 0)
			audio.PlayOneShot(zombieAttack1,2.0f);
		else
			audio.PlayOneShot(zombieAttack2,2.0f);

		isZombieHit = false;
	}

	public virtual void  ZombieRun()
	{
	}

	public virtual void  PlayerHit() { audio.PlayOneShot(playerHit1,2.0f); }

	public virtual void  ForDrawingBloodTexture() { isDrawBloodTexture = false; }
}
