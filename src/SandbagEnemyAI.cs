/*
 * Chases and shoots at the player each frame. While the game is not paused, the player is alive
 * and within the activation distance, the enemy moves toward the player until it is within
 * attackDist. Inside that distance it stops, faces the player, fires bullets in bursts and queues
 * an attack sound. localSpeed is zeroed during an attack and restored from tempspeed when chasing.
 * Start caches the player, the enemy's own transform and tempspeed, and Update depends on them.
 */
using UnityEngine;

[System.Serializable]
public class SandbagEnemyAI : MonoBehaviour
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
    public AnimationClip dyingonBackAnim;
    public AnimationClip dyingOnBeltAnim;
    public AnimationClip idleAnim;
    public AnimationClip attackAnim;
    public GameObject damageGO;
    public Transform bullet;
    public Transform bulletPosition;
    public AudioClip enemyAudio;
    /// <summary>
    /// nextFire, countBullets and stopMiniTankFireing work together as the burst limiter used by
    /// BulletFire and Attack.
    /// </summary>
    private float nextFire;
    private float fireRate = 0.2f;
    private float bulletSpeed = 10f;
    private int stopMiniTankFireing = 0;
    private int countBullets = 0;
    private bool isMachineFire = false;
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
    /// Static, so one value is shared by every instance of this enemy.
    /// </summary>
    [System.NonSerialized]
    public static int enemyActivationDistance = 50;
    /// <summary>
    /// Copy of the starting localSpeed. A chase frame restores localSpeed from it after an attack
    /// frame has set localSpeed to 0.
    /// </summary>
    float tempspeed;
    public float localSpeed = 5f;
    public float attackDist = 5;
    private float time, alpha;
    private bool isZombieHit;
    private bool isZombieRun;
    /// <summary>
    /// Static flag shared by every instance; each chase frame sets it to false.
    /// </summary>
    [System.NonSerialized]
    public static bool isZombieHitPlayer;
    public bool isDrawBloodTexture;
    public Texture bloodTexture;
    public GameObject flame;
    private float damage = 0.5f;
    public PlayerProperties PlayerPropertiesVar;
    public virtual void Start()
    {
        // Overrides any inspector value. This throws if no object named Player exists.
        player = GameObject.Find("Player").transform;
        tempspeed = localSpeed;
        if (_me == null)
            _me = transform;
        // Walk and attack loop, while idle plays once and then holds when the player dies.
        model.GetComponent<Animation>()[walkAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;
        // Replaces any inspector-assigned blood texture with the Resources asset named damage.
        bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
    }

    public virtual void Update()
    {
        // On pause, all animation stops and the body is fully frozen before any AI logic runs.
        if (PlayerFire.isPause)
        {
            model.GetComponent<Animation>().Stop();
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            return;
        }
        else if (PlayerFire.isPause)
        {
            model.GetComponent<Animation>().Stop();
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

            return;
        }
        else if (PlayerProperties.playerHealth <= 0)
        {
            model.GetComponent<Animation>().Stop(attackAnim.name);
            model.GetComponent<Animation>().Play(idleAnim.name);
        }
        else if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
        {
            if (!model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || !model.GetComponent<Animation>().IsPlaying("Daying_on_back") || !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") || !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            // While a death clip plays, the body is fully frozen so physics cannot push it.
            if (model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            // Hidden here every frame; Attack shows it again at its end, so it is only active on
            // frames where an attack runs through.
            damageGO.SetActive(false);
            if (Vector3.Distance(_me.position, player.position) > attackDist)
            {
                if (!model.GetComponent<Animation>().IsPlaying("Daying_on_belt") && !model.GetComponent<Animation>().IsPlaying("Daying_on_back") && !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") && !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
                {
                    model.GetComponent<Animation>().Stop(attackAnim.name);
                    // Pins local height to 0 so the chasing body stays on its parent's ground
                    // plane.
                    GetComponent<Rigidbody>().transform.localPosition = new Vector3(GetComponent<Rigidbody>().transform.localPosition.x, 0, GetComponent<Rigidbody>().transform.localPosition.z);
                    localSpeed = tempspeed;
                    isZombieHitPlayer = false;
                    // A slerp factor of deltaTime × 9 turns about 15% of the remaining angle per
                    // frame at 60 fps. The next line keeps only yaw.
                    model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
                    model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
                    Vector3 localVelocity = model.TransformDirection(0, 0, localSpeed);
                    // Moves along the model's forward at localSpeed per second, for example 5 ×
                    // 0.0167 ≈ 0.08 units per frame at 60 fps.
                    GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + localVelocity * Time.deltaTime);
                    if (!isZombieRun)
                    {
                        // isZombieRun blocks repeat scheduling until Attack clears it.
                        isZombieRun = true; Invoke("ZombieRun", 0.5f);
                    }
                }
                damageGO.SetActive(false);
            }
            else if (Vector3.Distance(_me.position, player.position) <= attackDist)
            {
                // With speed 0, Attack's MovePosition keeps the body in place while it turns to
                // face the player.
                localSpeed = 0;
                if (model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
                    model.GetComponent<Animation>().Stop(attackAnim.name);
                Attack();
                // This runs after Attack, so the body is frozen for the rest of the attack frame.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            }
            else
            {
                damageGO.SetActive(false);
                model.GetComponent<Animation>()[attackAnim.name].layer = -1;
                localSpeed = tempspeed;
            }
        }
        else
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }
    public virtual void Attack()
    {
        // No attack, firing or damage object while dying or hit clips play. damageGO stays hidden
        // from Update.
        if (model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") || model.GetComponent<Animation>().IsPlaying("hit1"))
        {
            return;
        }
        // Attack runs every frame in range. Only stopMiniTankFireing and nextFire limit the rate.
        // This comes after the dying and hit checks, so no bullet is fired while those clips play.
        if (Time.time > stopMiniTankFireing) Invoke("BulletFire", 0);
        model.GetComponent<Animation>().Play(attackAnim.name);
        // Layer 1 puts the attack clip above clips on lower layers.
        model.GetComponent<Animation>()[attackAnim.name].layer = 1;
        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
        Vector3 localVelocity = model.TransformDirection(0, 0, localSpeed);
        GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + localVelocity * Time.deltaTime);
        isZombieRun = false;
        // isZombieHit lets only one sound be pending. ZombieHitPlayer clears it a second later, so
        // attack sounds come at most about once per second.
        if (!isZombieHit)
        {
            isZombieHit = true; Invoke("ZombieHitPlayer", 1);
        }
        damageGO.SetActive(true);
    }
    public virtual void ZombieHitPlayer()
    {
        // The integer Range excludes the max, so rand is 0 or 1 with even odds. Sounds play at
        // volume scale 2.
        int rand = Random.Range(0, 2);
        if (rand == 0)
            GetComponent<AudioSource>().PlayOneShot(zombieAttack1, 2);
        else
            GetComponent<AudioSource>().PlayOneShot(zombieAttack2, 2);
        isZombieHit = false;
    }
    public virtual void ZombieRun()
    {
    }
    public virtual void PlayerHit()
    {
        GetComponent<AudioSource>().PlayOneShot(playerHit1, 2);
    }
    public virtual void ForDrawingBloodTexture()
    {
        isDrawBloodTexture = false;
    }
    /// <summary>
    /// Spawns the flame at flamePos and reschedules itself every 25 seconds, so a single call keeps
    /// repeating until the invoke is cancelled.
    /// </summary>
    public virtual void Spark()
    {
        GameObject flameIns = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
        Destroy(flameIns, 0.000000070f);
        print("Spark");
        Invoke("Spark", 25);
    }

    public virtual void BulletFire()
    {
        // fireRate 0.2 gives at most five shots per second.
        if (Time.time > nextFire)
        {
            isMachineFire = true;
            Transform newBullet = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
            // The direction uses this transform, not the model. The local velocity is (-4, 0,
            // bulletSpeed + 100), which is (-4, 0, 110).
            newBullet.GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(-4 , 0, bulletSpeed + 100));
            // Stops the new bullet colliding with the enemy that fired it.
            Physics.IgnoreCollision(newBullet.GetComponent<Collider>(), GetComponent<Collider>());
            Destroy(newBullet.gameObject, 2.5f);
            nextFire = Time.time + fireRate;
            countBullets = countBullets + 1;
            // A burst ends on the 15th shot. For example, at Time.time 12.7, stopMiniTankFireing
            // becomes (int)15.7 = 15, so after truncation firing pauses for about 2.3 seconds.
            if (countBullets > 14)
            {
                countBullets = 0;
                stopMiniTankFireing = (int)(3 + Time.time);
                isMachineFire = false;
            }
        }
    }
}
