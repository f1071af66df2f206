/*
 * Drives a stationary shooting enemy with Unity's legacy Animation and Rigidbody components. Each
 * frame, unless the game is paused or the player is dead, it measures the distance to the player
 * and picks one of three behaviours: aiming the gun, holding a ready-to-fire loop, or attacking.
 * Attack turns the model toward the player, spawns a short-lived flame and raycasts toward the
 * player, taking health on a hit. Timed Invoke calls restore the camera flags and play a hit
 * sound. The static flags isCameraChange and enemiesStop are shared by every instance and reset in
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class SniperEnemyAI : MonoBehaviour {
	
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
	public Transform bullet;
	public Transform bulletPosition;
	public AudioClip enemyAudio;
	private float nextFire;
	private float fireRate = 0.2f;
	private float bulletSpeed = 10.0f;
	/// <summary>
	/// Compared with Time.time in Attack; nothing shown assigns it, so it stays 0.
	/// </summary>
	private int stopMiniTankFireing;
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
	
	private float tempspeed;//нужна для запоминания изначальной скорости перемещения в начале игры
	
	//атрибуты, назначаемые в редакторе unity, они настраиваются вручную
	public float localSpeed = 5.0f;
	public float attackDist = 5;
	public Transform flamePos;
	
	private float time;
	private float alpha;
	/// <summary>
	/// Outer distance limit: the attack branch needs the player within both this and
	/// enemyActivationDistance.
	/// </summary>
	public float sniperOutRange;
	
	/// <summary>
	/// Keeps more than one delayed ZombieHitPlayer call from being pending at a time.
	/// </summary>
	private bool isZombieHit = false;
	private bool isZombieRun = false;
	public static bool isZombieHitPlayer;
	public bool isDrawBloodTexture;

	/// <summary>
	/// Static, so the camera switch in Update happens once for all instances until StartOldCamera
	/// clears it.
	/// </summary>
	public static bool isCameraChange;

	public static bool enemiesStop;
	
	public Texture bloodTexture;
	
	public int enemyActivationDistance = 30;
	
	
	public GameObject flame;

	public GameObject camera1;

	//для зацепки скрипта PlayerProperties
	public PlayerProperties PlayerPropertiesVar;

	/// <summary>
	/// Subtracted on every Attack call whose ray hits the player, and Attack can run every frame,
	/// so the loss depends on frame rate: at 60 fps it is 30 health per second.
	/// </summary>
	private float damage = 0.5f;
	
	public void Start()
	{
		isCameraChange = true;

		enemiesStop = false;
		
		player = GameObject.Find("Player").transform;

		tempspeed = localSpeed;
		
		//указываем на исполняемый игровой объект
		if(!_me)
			_me = transform;
		// Aim-ready and attack clips loop until stopped; the idle clip plays once.
		model.animation[fireReadyAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		
		// Replaces whatever texture was set in the inspector.
		bloodTexture = Resources.Load("damage",typeof(Texture)) as Texture;
	}
	
	
	
	public void Update()
	{

		// While paused, animation stops and every position and rotation axis is frozen.
		if(PlayerFire.isPause)
		{
			model.animation.Stop();
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		}
		else{

		//если игрок мертв
		if(PlayerProperties.playerHealth <=0)//если жизни игрока меньше либо равно 0
		{		
			model.animation.Stop(attackAnim.name);
			model.animation.Play(idleAnim.name);
		}
		else if(Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance && Vector3.Distance(playerForDist.position, enemyForDist.position) <= sniperOutRange  )
		{
							print("&& Vector3.Distance");
			
			//проверка на возможность перемещения
			if(model.transform.animation.IsPlaying(dyingOnBackAnim.name)==false || model.transform.animation.IsPlaying(dyingOnBeltAnim.name)==false)
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			// While a dying clip plays, Y position and all rotation are frozen as well.
			if(model.transform.animation.IsPlaying(dyingOnBackAnim.name)==true || model.transform.animation.IsPlaying(dyingOnBeltAnim.name)==true)
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;//запрещаем мировое движение
			
				//остановка позиционирования пистолета
				if(model.transform.animation.IsPlaying(pointingGunAnim.name)==true || model.transform.animation.IsPlaying(fireReadyAnim.name)==true)
				{
					//останавливаем анимацию направления пистолета
					model.animation.Stop(pointingGunAnim.name);
					// Aiming and ready loops are stopped so the attack clip is not mixed with
					// them.
					model.animation.Stop(fireReadyAnim.name);
				}
				
				
				//если дистанция до игрока больше указанного значения, то 
				if(Vector3.Distance(_me.position, player.position) > attackDist)
				{
					print("<= attackDist");
					
					//меняем камеру SKIZOMBIE
						if(isCameraChange == true && PlayerFire.stage == 1)//скизомби
						{
						
							print("new camera");
							enemiesStop = true;
							camera1.SetActive(true);//включаем камеру
							Invoke("StartOldCamera", 3.5f);//переключаемся на старую камеру
						}
						else if(PlayerFire.stage == 1)
						{
							camera1.SetActive(false);
						}
					
					// The enemy stands still while attacking; the else branch restores the speed
					// saved in Start.
					localSpeed = 0;
					
					// These literal clip names are checked rather than the dyingOnBackAnim and
					// dyingOnBeltAnim fields.
					if(model.animation.IsPlaying("Daying_on_belt")==false && model.animation.IsPlaying("Daying_on_back")==false)
					{

						Attack();
					}


					
					rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;//запрещаем мировое перемещение

				}
				else
				{
					// A negative layer lowers the attack clip's priority below the aiming and
					// ready layers.
					model.animation[attackAnim.name].layer = -1;//запрет анимации атаки в работе игрока
					localSpeed = tempspeed;//когда игрок находится дальше указанной дистанции, то присваиваем начальную скорость, как оригинал.
				}
		}
		else if(Vector3.Distance(_me.position, player.position) > sniperOutRange)//если дистанция между мной и игроком больше sniperOutRange, то 
		{
			// Layer 2 lets the aiming clip override lower layers such as the attack layer.
			model.animation[pointingGunAnim.name].layer = 2;
				if(model.animation.IsPlaying("Daying_on_back")==false)
				{
					model.animation.Play(pointingGunAnim.name);
				}
		}
		else //если дистанция между мной и игроком не больше sniperOutRange
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
			// Layer 3 is the highest used here, so the ready loop wins over aiming and attack.
			model.animation[fireReadyAnim.name].layer = 3;
			if(model.animation.IsPlaying("Daying_on_back")==false)
			{
				model.animation.Play(fireReadyAnim.name);
			}
		}
		}
	}
	
	public void Attack()
	{
		// Skips the whole attack, including the damage ray, while a hit or fall clip is playing.
		if(model.animation.IsPlaying("fallBack") || model.animation.IsPlaying("fallToFace") || model.animation.IsPlaying("hit1"))return ;
		model.animation.Play(attackAnim.name);

		// Muzzle flame is destroyed after a tiny delay, so it shows for about one frame.
		GameObject flameIns = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
			Destroy(flameIns, 0.00000007f);

		// While stopMiniTankFireing is 0, this is true once game time has started, giving the
		// attack clip layer 1.
		if(Time.time > stopMiniTankFireing)
		{
			model.animation[attackAnim.name].layer = 1;
		}

		//вычисление разворота
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9 );
	   	model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		//вычисление локального направления объекта
		Vector3 relDir = model.TransformDirection(0,0,localSpeed);
		Vector3 direction = player.position - transform.position;
	    RaycastHit hit;
   	 	
		//отсылка луча на поиск объекта
	    if (Physics.Raycast (transform.position + new Vector3(0,0.5f,0), direction, out hit))
		{
			print(hit.collider.tag);
	       // A hit on the camera counts as a hit on the player.
	       if(hit.collider.tag == "Player" || hit.collider.tag == "MainCamera")
	       {
	       		PlayerProperties.playerHealth -= damage;
				
		        Vector3 incomingVec = hit.point - transform.position;
			    // отражение вектора
			    Vector3 reflectVec = Vector3.Reflect (incomingVec, hit.normal);
			
			    Debug.DrawLine(transform.position, hit.point, Color.red);
			    Debug.DrawRay(hit.point, reflectVec, Color.green);
	       
		       //если объект не ранен
		       if(isZombieHit == false)
		       {
					isZombieHit = true;
					//запускается функция, выполнение которой запущенно через 1 сек
					Invoke("ZombieHitPlayer", 1f);
		       }
	       }
	    }
		
	}
	
	public void ZombieHitPlayer()
	{
		//выбираем рандомный звук удара
		int zombieAttackSound = Random.Range(0,2);
		if(zombieAttackSound == 0)
		{
			// The volume scale of 2 doubles the clip's loudness relative to the source.
			audio.PlayOneShot(zombieAttack1,2);
		}
		else
		{
			audio.PlayOneShot(zombieAttack2,2);
		}
		
		// Clearing the flag lets the next hit schedule another sound.
		isZombieHit = false;
	}
	
	public void ZombieRun()
	{
	}
	
	public void PlayerHit()
	{
		audio.PlayOneShot(playerHit1,2);
	}
	
	public void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}
	
	public void Spark()
	{
		//спаун объекта пламени игрока при стрельбе
		GameObject flameIns = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
			//через 0.00000007 секунды объект пламени рандомного оружия уничтожается
			Destroy(flameIns, 0.00000007f);
		// Reschedules itself, so once started it spawns a flame every 25 seconds.
		Invoke("Spark",25);
	}

	public void StartOldCamera()
	{
		// Called 3.5 seconds after the camera switch; clearing both flags stops the switch from
		// repeating and releases enemiesStop.
		isCameraChange = false;
		enemiesStop = false;
		print("camera changed");
	}
}
