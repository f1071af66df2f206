/*
 * Drives an enemy that chases and attacks the player, using Unity's legacy Animation component and
 * a Rigidbody. Start must run first: it caches the player, the base speed and the clip wrap modes.
 * Each frame, Update does one of four things. It freezes the body while the game is paused, plays
 * idle once the shared static player health reaches zero, or freezes the body while the player is
 * beyond the shared activation distance. Otherwise it either steps toward the player or calls
 * Attack. Attack lowers the static player health on raycast hits and schedules the sound and Spark
 * callbacks through Invoke.
 */
using System;
using UnityEngine;
[Serializable()]
public class StaticSandbagEnemyAI : MonoBehaviour {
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
    public Transform player;
    public Transform model;
    public float localSpeed = 5f;
    private Transform _me;
    public Transform enemyForDist;
    public Transform playerForDist;
    public Transform checkHitByEnemy;
    public Transform flamePos;
    /// <summary>
    /// Holds the inspector speed so it can be restored after Update sets localSpeed to 0 while
    /// attacking.
    /// </summary>
    private float tempspeed;
    public float attackDist = 5;
    private float time;
    private float alpha;
    private bool isZombieHit;
    private bool isZombieRun;
    [NonSerialized]
    public static bool isZombieHitPlayer;
    public bool isDrawBloodTexture;
    public Texture bloodTexture;
    public GameObject flame;
    public PlayerProperties PlayerPropertiesVar;
    private float damage = 0.5f;
    [NonSerialized]
    public static int enemyActivationDistance = 30;
    public virtual void Start() {
        // Replaces any inspector value with the object named "Player", so a scene without one
        // fails here.
        player = GameObject.Find("Player").transform;
        this.tempspeed = this.localSpeed;
        if (!this._me) {
            this._me = this.transform;
        }
        this.model.animation[this.walkAnim.name].wrapMode = WrapMode.Loop;
        this.model.animation[this.attackAnim.name].wrapMode = WrapMode.Loop;
        // Idle plays once, while walk and attack loop until stopped.
        this.model.animation[this.idleAnim.name].wrapMode = WrapMode.Once;
        // Loads from Resources, overriding whatever texture was assigned in the inspector.
        this.bloodTexture = (Texture) Resources.Load("damage", typeof(Texture));
    }
    public virtual void Update() {
        if (PlayerFire.isPause == true) {
            this.model.animation.Stop();
            this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        } else {
            if (PlayerProperties.playerHealth <= 0) {
                this.model.animation.Stop(this.attackAnim.name);
                this.model.animation.Play(this.idleAnim.name);
            } else if (Vector3.Distance(this.playerForDist.position, this.enemyForDist.position) > StaticSandbagEnemyAI.enemyActivationDistance) {
                this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            } else {
                if (((!this.model.animation.IsPlaying("Daying_on_belt") || !this.model.animation.IsPlaying("Daying_on_back")) || !this.model.animation.IsPlaying("MG_Die_on_back")) || !this.model.animation.IsPlaying("MG_Die_on_back")) {
                    // Lets the body move and turn about Y but keeps it upright.
                    this.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                }
                if ((this.model.animation.IsPlaying("Daying_on_belt") || this.model.animation.IsPlaying("Daying_on_back")) || this.model.animation.IsPlaying("MG_Die_on_back")) {
                    this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                }
                // With attackDist 5, a player 6 units away takes this chase branch, and 5 units or
                // less takes the attack branch.
                if (Vector3.Distance(this._me.position, this.player.position) > this.attackDist) {
                    if (((!this.model.animation.IsPlaying("Daying_on_belt") && !this.model.animation.IsPlaying("Daying_on_back")) && !this.model.animation.IsPlaying("MG_Die_on_back")) && !this.model.animation.IsPlaying("MG_Die_on_back")) {
                        this.model.animation.Stop(this.attackAnim.name);
                        Vector3 newPos = this.rigidbody.transform.localPosition;
                        // Pins the local height to 0 on every chase frame.
                        newPos.y = 0;
                        this.rigidbody.transform.localPosition = newPos;
                        this.localSpeed = this.tempspeed;
                        StaticSandbagEnemyAI.isZombieHitPlayer = false;
                        this.model.rotation = Quaternion.Slerp(this.model.rotation, Quaternion.LookRotation(this.player.position - this.model.position), Time.deltaTime * 9);
                        // Keeps only the yaw so the model does not tilt toward a player standing
                        // higher or lower.
                        this.model.eulerAngles = new Vector3(0, this.model.eulerAngles.y, 0);
                        // Forward step per second in the model's facing. At speed 5 and a 0.02 s
                        // frame, MovePosition advances 0.1 units.
                        Vector3 moveDir = this.model.TransformDirection(0, 0, this.localSpeed);
                        this.rigidbody.MovePosition(new Vector3(this.rigidbody.position.x, this.rigidbody.position.y, this.rigidbody.position.z) + (moveDir * Time.deltaTime));
                        this.model.animation.Play(this.runAnim.name);
                        if (!this.isZombieRun) {
                            this.isZombieRun = true;
                            // The flag allows one ZombieRun call per stretch of chasing; Attack
                            // clears it again.
                            this.Invoke("ZombieRun", 0.5f);
                        }
                    }
                } else if (Vector3.Distance(this._me.position, this.player.position) <= this.attackDist) {
                    // Zeroing the speed makes the forward step inside Attack a no-op, so the enemy
                    // turns in place.
                    this.localSpeed = 0;
                    if ((this.model.animation.IsPlaying("Daying_on_belt") || this.model.animation.IsPlaying("Daying_on_back")) || this.model.animation.IsPlaying("MG_Die_on_back")) {
                        this.model.animation.Stop(this.attackAnim.name);
                    }
                    // Called on every frame the player is in range, so Attack's effects repeat per
                    // frame.
                    this.Attack();
                    this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                } else {
                    this.model.animation[this.attackAnim.name].layer = -1;
                    this.localSpeed = this.tempspeed;
                }
            }
        }
    }
    /// <summary>
    /// Turns toward the player and applies damage while the attack clip plays. It returns early
    /// during a death or hit1 clip.
    /// </summary>
    public virtual void Attack() {
        if (((this.model.animation.IsPlaying("Daying_on_belt") || this.model.animation.IsPlaying("Daying_on_back")) || this.model.animation.IsPlaying("MG_Die_on_back") || this.model.animation.IsPlaying("hit1"))) {
            return;
        }
        this.model.animation.Play(this.attackAnim.name);
        // Queued only when no Spark call is pending, so one Spark chain runs.
        if (!this.IsInvoking("Spark")) {
            this.Invoke("Spark", 0.5f);
        }
        // The attack clip is moved to layer 1 before the run clip plays. Play's default
        // stop-same-layer mode then leaves the attack clip running, so the IsPlaying check below
        // can pass.
        this.model.animation[this.attackAnim.name].layer = 1;
        this.model.rotation = Quaternion.Slerp(this.model.rotation, Quaternion.LookRotation(this.player.position - this.model.position), Time.deltaTime * 9);
        this.model.eulerAngles = new Vector3(0, this.model.eulerAngles.y, 0);
        Vector3 moveDir = this.model.TransformDirection(0, 0, this.localSpeed);
        this.rigidbody.MovePosition(new Vector3(this.rigidbody.position.x, this.rigidbody.position.y, this.rigidbody.position.z) + (moveDir * Time.deltaTime));
        this.model.animation.Play(this.runAnim.name);
        this.isZombieRun = false;
        if (this.model.animation.IsPlaying(this.attackAnim.name)) {
            Vector3 dir = this.player.position - this.transform.position;
            RaycastHit hit = new RaycastHit();
            // Casts from half a unit above the pivot toward the player and stops at the first
            // collider.
            if (Physics.Raycast(this.transform.position + new Vector3(0, 0.5f, 0), dir, out hit)) {
                if (hit.collider.tag == "Player" || hit.collider.tag == "MainCamera") {
                    // Applied once per qualifying frame: at 50 frames per second that is 20 health
                    // per second.
                    PlayerProperties.playerHealth -= 0.4f;
                }
                // Set on any ray hit, whatever the collider's tag.
                StaticSandbagEnemyAI.isZombieHitPlayer = true;
                Vector3 incomingVec = hit.point - this.transform.position;
                Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);
                // The red and green lines show only in the Scene view, for visualising the ray and
                // its reflection.
                Debug.DrawLine(this.transform.position, hit.point, Color.red);
                Debug.DrawRay(hit.point, reflectVec, Color.green);
                if (!this.isZombieHit) {
                    this.isZombieHit = true;
                    // The flag limits sound scheduling to one pending call. ZombieHitPlayer clears
                    // it a second later.
                    this.Invoke("ZombieHitPlayer", 1);
                }
            }
        }
    }
    public virtual void ZombieHitPlayer() {
        // The integer overload excludes the maximum, so this yields 0 or 1 with even odds.
        int select = UnityEngine.Random.Range(0, 2);
        if (select == 0) {
            this.audio.PlayOneShot(this.zombieAttack1, 2);
        } else {
            this.audio.PlayOneShot(this.zombieAttack2, 2);
        }
        // Re-arms Attack so it can schedule the next sound.
        this.isZombieHit = false;
    }
    public virtual void ZombieRun() {
        return;
    }
    public virtual void PlayerHit() {
        // Plays the first player-hit clip at volume scale 2.
        this.audio.PlayOneShot(this.playerHit1, 2);
    }
    public virtual void ForDrawingBloodTexture() {
        // Clears the flag that enables drawing the blood texture.
        this.isDrawBloodTexture = false;
    }
    /// <summary>
    /// Each call reschedules itself 25 seconds later, so the Spark chain that Attack starts keeps
    /// repeating for the life of the object.
    /// </summary>
    public virtual void Spark() {
        // Spawns the flame prefab at flamePos's position and rotation.
        GameObject flameIns = (GameObject) Instantiate(this.flame, this.flamePos.transform.position, this.flamePos.transform.rotation);
        Destroy(flameIns, 0.00000007f);
        print("Spark");
        this.Invoke("Spark", 25);
    }
}
