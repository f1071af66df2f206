/*
 * Drives one enemy soldier that closes in on the object tagged Player, reloads once when close,
 * and fires while the player is attacking. Each frame, Update picks one behaviour from distances
 * to the player and from flags set by earlier frames, coroutines and Invoke callbacks.
 * AttackAnimation, the reload timer and the hit-sound timer run on delays and clear their flags
 * when they finish, so those flags stop the same sequence from starting twice. Pause and player
 * health are read from GamePlay, and the static isZombieHitPlayer flag is shared by every
 * instance.
 */
using UnityEngine;
using System.Collections;

public class MarineTroopSit : MonoBehaviour {
		
		public float health;
		public Transform player; 
		public float attackDist = 5;	
		public float reloadDistance = 5;	
		/// <summary>
		/// Compared with the distance between zombieForDist and playerForDist, not with this
		/// object's own position; beyond it the soldier stays frozen.
		/// </summary>
		public int zombieActivationDistance=30;
		private float localSpeed = 5;
		private float damage=.5F;
		public AnimationClip ReloadAnim;
		public AnimationClip StandToSitAnim;
		public AnimationClip FireReadySquadAnim;
		public AnimationClip moveAnim;
		public AnimationClip attackAnim;
		public AnimationClip idleAnim;
		public AudioClip zombieFootStep;
		public AudioClip zombieAttack1;
		public AudioClip zombieAttack2;		
		public AudioClip playerHit1;
		public AudioClip playerHit2;
		public  Transform model;
		private Transform _me;	
		public  Transform zombieForDist;
		public  Transform playerForDist;	
		

		private float tempspeed;
		
		private bool isZombieHit;
		
		private bool isZombieRun;
		
		public bool isDrawBloodTexture;
	
		public static bool isZombieHitPlayer=false;
		
		
		private bool isEnemyReload;
		/// <summary>
		/// Set together with isEnemyReload and never cleared, so the reload branch runs at most
		/// once per instance.
		/// </summary>
		private bool isEnemyReloadComplete;
		private bool isAttackAnimation;
		
		public GameObject flame;
		public Transform flamePos;
	
		private float time;
		private float alpha;
		
		
	void Start (){
			player = GameObject.FindWithTag("Player").transform;
			// Keeps the starting speed so the chase and pointing branches can restore it after the
			// attack branch sets localSpeed to zero.
			tempspeed = localSpeed;
			if (!_me) 
			_me = transform;
			model.animation[moveAnim.name].wrapMode = WrapMode.Loop;	
			
			if(attackDist == 12)			
			Invoke("Reload_anim",1); 
			
			// ClampForever holds the last frame once the clip ends, so the stand-to-sit and
			// fire-ready poses stay until they are stopped.
			model.animation[StandToSitAnim.name].wrapMode = WrapMode.ClampForever;
			
			model.animation[FireReadySquadAnim.name].wrapMode = WrapMode.ClampForever;
			
			model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
			
			model.animation[idleAnim.name].wrapMode = WrapMode.ClampForever;
		}
		void Update () {
			if(GamePlay.isPause || GamePlay.playerHealth<=0)
			{
				// Freezing every rigidbody axis keeps physics from moving the body while the game
				// is paused or after the player dies.
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				animation.Stop();
				return;
			}
			else
			{
				rigidbody.constraints = RigidbodyConstraints.None;
				// While a lying-fire or death clip plays, the body is frozen and the rest of
				// Update is skipped.
				if(animation.IsPlaying("Fire_lying")||animation.IsPlaying("Daying_on_back")||animation.IsPlaying("Daying_on_belt")
					||animation.IsPlaying("MG_Die_on_belt"))
					{
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						return;
					}
				
				if(Vector3.Distance(playerForDist.position,zombieForDist.position) <= zombieActivationDistance)
				{		
				if(Vector3.Distance(_me.position, player.position) <= reloadDistance && !isEnemyReload && !isEnemyReloadComplete)
				{
					isEnemyReload = true;
					
					model.animation.Stop(StandToSitAnim.name);
					model.animation.Stop(FireReadySquadAnim.name);
					model.animation.Stop(attackAnim.name);
					
					model.animation[ReloadAnim.name].wrapMode = WrapMode.ClampForever;
					// A higher layer takes priority over clips on lower layers in the legacy
					// animation system, so the reload clip overrides the stopped poses.
					model.animation[ReloadAnim.name].layer = 6;
					animation.Play(ReloadAnim.name);
					
					// ReloadAnimStop clears isEnemyReload after two seconds, and that lets the
					// chase branch run again.
					Invoke("ReloadAnimStop", 2);
					
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					rigidbody.useGravity =  false;
					isEnemyReloadComplete = true;
				}
	
				
				else if (Vector3.Distance(_me.position, player.position) > attackDist && !isEnemyReload)
				{	
					rigidbody.useGravity =  true;
					
					if( !model.transform.animation.IsPlaying("hit1")  && !model.transform.animation.IsPlaying("fallBack")
					   &&  !model.transform.animation.IsPlaying("fallToFace")
					  )
					{
							model.animation.Stop(attackAnim.name);
							localSpeed = tempspeed;
							rigidbody.constraints = RigidbodyConstraints.None;
			
							isZombieHitPlayer = false;
							// The interpolation factor is deltaTime times 9; at 60 fps that is
							// about 0.15, so each frame covers about 15% of the remaining turn.
							_me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9);
							_me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
							// Gives localSpeed units per second along local Z; at speed 5 and 60
							// fps the body moves about 0.083 units per frame.
							Vector3 forward = _me.TransformDirection(0 ,0, localSpeed);
							rigidbody.MovePosition( new Vector3(rigidbody.position.x,
								rigidbody.position.y,
								rigidbody.position.z) + forward * Time.deltaTime);
				
							model.animation.Play(moveAnim.name);	
							
							if(!isZombieRun)
							{
							isZombieRun = true;
							// isZombieRun allows only one pending ZombieRun call; Attack sets it
							// back to false.
							Invoke("ZombieRun", 0.5f);
							}
					}
				}
				
				else if (Vector3.Distance(_me.position, player.position) <= attackDist &&  FPSInputController.attack)
				{ 
							// With localSpeed at zero, the MovePosition in Attack adds no
							// distance, so Attack only turns the soldier toward the player.
							localSpeed = 0;
								// This branch runs every frame while in range and attacking, so
								// the damage repeats per frame; one attack animation runs at a time.
								GamePlay.playerHealth -= damage;
							if(!isAttackAnimation)
							StartCoroutine(AttackAnimation());
							Attack();		
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				}
				else
				{
					print("Attack");
					// Reached when the soldier is in range but the player is not attacking, or
					// when the reload flag blocks the chase; layer 20 with StopAll makes the
					// pointing clip override all others.
					model.animation[attackAnim.name].layer = -1;
					model.animation.Stop(moveAnim.name);
					
					model.animation["Pointing_Standing"].layer = 20;
					model.animation.Play("Pointing_Standing",PlayMode.StopAll);
					
					localSpeed = tempspeed;
				}
				}
				else
				{
					// Outside the activation range the soldier stays frozen in place.
					print("Attack1");	
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				}
			}
		}
		
		void Attack()
		{

				_me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9);
							_me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
							Vector3 forward = _me.TransformDirection(0 ,0, localSpeed);
							rigidbody.MovePosition( new Vector3(rigidbody.position.x,
								rigidbody.position.y,
								rigidbody.position.z) + forward * Time.deltaTime);
                 
				// Direction 1 aligns the capsule with the Y axis, and the centre is raised to 1
				// unit.
				model.GetComponent<CapsuleCollider>().direction = 1;
			
				model.GetComponent<CapsuleCollider>().center = new Vector3(0,1.0f,0.14f);
				
				
				isZombieRun = false;
				
				if(model.animation.IsPlaying(attackAnim.name))
				{
				model.animation.Stop(StandToSitAnim.name);
				model.animation.Stop(FireReadySquadAnim.name);
				
				Vector3 fwd = player.transform.position-transform.position;
				RaycastHit hit;
				// The integer overload of Random.Range excludes its upper bound, so the value is 0
				// to 4 and a hit is flagged on about one frame in five while the ray hits
				// anything.
				int random = Random.Range(0,5);
				if (Physics.Raycast (transform.position,fwd, out hit)) {
				
				if(random == 0)
				{
				isZombieHitPlayer = true;
				Vector3 refl;
				var inVec= hit.point-transform.position;
				 // The reflected vector is only drawn as debug lines in the Scene view.
				 refl = Vector3.Reflect(inVec, hit.normal);
                Debug.DrawLine (this.transform.position,hit.point, Color.red);
                Debug.DrawRay(hit.point, refl, Color.green);
				
				// Keeps at most one SoliderHitPlayer call pending; the flag is cleared in
				// PlayAudioClip.
				if(!isZombieHit)
				{
				isZombieHit = true;
				Invoke("SoliderHitPlayer", 1.3f);
				}
				}
				}
				}
		}
		
		
		IEnumerator AttackAnimation ()
		{	
			isAttackAnimation = true;
			animation.CrossFade(StandToSitAnim.name);		
			
			// Stand-to-sit and fire-ready play for 0.3 seconds each before the attack clip, so the
			// whole sequence lasts about 0.6 seconds plus the attack clip length.
			yield return new WaitForSeconds(0.3f);
			
			model.animation.Stop(StandToSitAnim.name);
			
			animation.CrossFade(FireReadySquadAnim.name);	
			
			yield return new WaitForSeconds(0.3f);
			
			model.animation.Stop(FireReadySquadAnim.name);
			
			animation.CrossFade(attackAnim.name);
			
			GameObject Spark = Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation) as GameObject; 
			Destroy(Spark,.0002f);
			
			yield return new WaitForSeconds(animation[attackAnim.name].length);	
			isAttackAnimation = false;
		}
		
		void SoliderHitPlayer()
		{
		PlayAudioClip(zombieAttack1, transform.position, 0.7f);
		}
		
		void ReloadAnimStop()
		{
		isEnemyReload = false;
		}
		
		void PlayAudioClip(AudioClip clip, Vector3 position, float volume)
		{
			// A temporary object holds a positioned AudioSource and is destroyed when the clip
			// ends.
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.minDistance = 20;
			source.Play();
			// The same clip also plays through this object's own AudioSource with a volume scale
			// of 2.
			audio.PlayOneShot(clip,2.0F);
			Destroy(go, clip.length);
			
			// Clearing the flag here lets Attack schedule the next SoliderHitPlayer call.
			isZombieHit = false;
			
		}
}
