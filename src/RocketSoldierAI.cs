/*
 * Runs an enemy soldier at the player until within attackDist, then stops it for good and fires
 * rockets. Update moves it with Rigidbody.MovePosition and plays the run animation. Once in range,
 * it locks onto the object named Player and calls Attack every frame. Attack starts Anim,
 * repeating every 10 s, only once. Anim spawns a pushed copy of the child named Rocket under
 * Marine_Troop_RocketGun and plays the attack animation. isRocketFire and isZombieHitPlayer are
 * static, so all instances share them.
 */
using System;
using UnityEngine;
[Serializable]
public class RocketSoldierAI : MonoBehaviour {
    public float attackDist;
    float tempspeed;
    public float localSpeed;
    public AnimationClip moveAnim;
    public AnimationClip attackAnim;
    public AnimationClip dieAnim;
    public AnimationClip IdleAnim;
    GameObject rocket;
    GameObject rocketObject;
    GameObject prefebRL;
    public GameObject rocketPostion;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
    public AudioClip HeliRocketFireSound;
    public Transform target;
    public Transform model;
    public Transform player;
    public bool shouldNotRun = false;
    private bool isZombieHit = false;
    private bool isZombieRun = false;
    [NonSerialized]
    public static bool isZombieHitPlayer;
    bool isRocketInstantiate = false;
    bool isRigidBodyAdd = false;
    [NonSerialized]
    public static bool isRocketFire;
    bool isAttackAnimationStart = false;
    public GameObject parachute; 
    public RocketSoldierAI(){
        attackDist = 5;
        localSpeed = 9;
    }
    static RocketSoldierAI(){
        isZombieHitPlayer = false;
        isRocketFire = false;
    }
    public virtual void Start() {
        parachute.gameObject.SetActive(false);
        tempspeed = localSpeed;
        // The run animation loops, while the attack and idle animations play once and stop.
        model.GetComponent<Animation>()[moveAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Once;
        model.GetComponent<Animation>()[IdleAnim.name].wrapMode = WrapMode.Once;
        // Needs an active object named Marine_Troop_RocketGun in the scene. Every child named
        // Rocket gets a trail time of 0, so no trail shows before firing.
        Component[] TransformComponents = GameObject.Find("Marine_Troop_RocketGun").GetComponentsInChildren(typeof(Transform));
        for (int i = 0; i< TransformComponents.Length; i++) {
            Transform rkt = (Transform)TransformComponents[i];
            if (rkt.gameObject.name == "Rocket") {
                ((TrailRenderer)rkt.gameObject.GetComponent(typeof(TrailRenderer))).time = 0;
            }
        }
    }
    public virtual void Update() {
        // Once shouldNotRun is set, this run branch is skipped; nothing in this class clears it
        // again.
        if (Vector3.Distance(model.position, player.position) > attackDist && !shouldNotRun) {
            if (model.transform.GetComponent<Animation>().IsPlaying("MRG_Daying_squat")) {
                model.GetComponent<Animation>().Stop(moveAnim.name);
                // If the death animation is playing, running stops and DeathCall deactivates the
                // soldier after a tiny delay.
                Invoke("DeathCall", 0.001f);
            } else {
                isZombieHitPlayer = false;
                model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
                // Pitch and roll are cleared after the turn, so the soldier stays upright and only
                // yaws toward the player.
                model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
                // Local forward scaled by localSpeed, 9 by default, moves about 0.15 units per
                // frame at 60 fps.
                Vector3 direction = model.TransformDirection(0, 0, localSpeed);
                GetComponent<Rigidbody>().MovePosition(new Vector3(this.GetComponent<Rigidbody>().position.x, this.GetComponent<Rigidbody>().position.y, this.GetComponent<Rigidbody>().position.z) + direction * Time.deltaTime);
                model.GetComponent<Animation>().Play(moveAnim.name);
                print("runnning");
                // The footstep sound is scheduled only the first time running starts, because
                // isZombieRun stays true afterward.
                if (!isZombieRun) {
                    isZombieRun = true;
                    Invoke("ZombieRun", 0.1f);
                }
            }
        }
        // Inside range: speed drops to 0, the soldier attacks, and gravity is turned on.
        // shouldNotRun keeps it from running again even if the player leaves the range.
        if (Vector3.Distance(model.position, player.position) <= attackDist) {
            target = GameObject.Find("Player").transform;
            localSpeed = 0;
            Attack();
            shouldNotRun = true;
            print("after attack");
            GetComponent<Rigidbody>().useGravity = true;
        } else {
            // Out of range, the attack animation moves to layer -1 and the saved speed comes back.
            model.GetComponent<Animation>()[attackAnim.name].layer = -1;
            localSpeed = tempspeed;
        }
    }
    /// <summary>
    /// Removes one clone, the first object named "Rocket(Clone)" that GameObject.Find returns. That
    /// is the name Instantiate gives copies of Rocket.
    /// </summary>
    public virtual void HideRocket() {
        Destroy(GameObject.Find("Rocket(Clone)"));
    }
    public virtual void Attack() {
        // Scaling the direction by 2 does not change LookRotation. Clearing the x and z quaternion
        // components leaves only a turn about the vertical axis.
        Vector3 direction = (target.position - transform.position);
        Quaternion angle = Quaternion.LookRotation(direction * 2);
        angle.x = 0;
        angle.z = 0;
        transform.rotation = angle;
        if (!isAttackAnimationStart) {
            // Attack runs every frame while in range, so this flag keeps Anim to a single repeat:
            // once now, then every 10 s.
            InvokeRepeating("Anim", 0, 10);
            isAttackAnimationStart = true;
        }
    }
    public virtual void ZombieHitPlayer() {
        // The integer Random.Range excludes its upper bound, so this yields 0 or 1 and each clip
        // has an even chance.
        int randomHitObject = UnityEngine.Random.Range(0, 2);
        if (randomHitObject == 0)
            GetComponent<AudioSource>().PlayOneShot(zombieAttack1, 2);
        else
            GetComponent<AudioSource>().PlayOneShot(zombieAttack2, 2);
    }
    public virtual void ZombieRun() {
        GetComponent<AudioSource>().PlayOneShot(zombieFootStep, 5);
    }
    public virtual void Anim() {
        // The death check uses this object's Animation component, not model's.
        if (GetComponent<Animation>().IsPlaying(dieAnim.name)) {
            isRocketFire = false;
        } else {
            Component[] TransformComponents = GameObject.Find("Marine_Troop_RocketGun").GetComponentsInChildren(typeof(Transform));
            for (int i = 0; i < TransformComponents.Length; i++) {
                Transform rkt = (Transform)TransformComponents[i];
                if (rkt.gameObject.name == "Rocket") {
                    rkt.gameObject.active = true;
                    // On the first run only, the source Rocket gets a Rigidbody (mass 2, no
                    // gravity), a BoxCollider, the Rocket tag and a 0.3 s trail. Instantiate
                    // copies these onto every later clone.
                    if (!isRigidBodyAdd) {
                        rkt.gameObject.AddComponent(typeof(Rigidbody));
                        rkt.gameObject.AddComponent(typeof(BoxCollider));
                        rkt.gameObject.tag = "Rocket";
                        rkt.GetComponent<Rigidbody>().mass = 2;
                        rkt.GetComponent<Rigidbody>().useGravity = false;
                        ((TrailRenderer)rkt.gameObject.GetComponent(typeof(TrailRenderer))).time = 0.3f;
                        isRigidBodyAdd = true;
                    }

                    if (!isRocketInstantiate) {
                        print("Inside rocket instantiate");
                        rocketObject = rkt.gameObject;
                        // The scale is set on the source before copying, so the clone takes it.
                        rocketObject.transform.localScale = new Vector3(0.5f, 0.4f, 0.3f);
                        prefebRL = Instantiate(rocketObject, rocketPostion.transform.position, rocketPostion.transform.rotation) as GameObject;

                        if (prefebRL.GetComponent<Rigidbody>()) {
                            isRocketFire = true;
                            // The push is mostly along this soldier's forward (z 5000), with small
                            // side and upward parts. After the sound and attack animation,
                            // HideRocket removes a clone 3 s later.
                            prefebRL.GetComponent<Rigidbody>().AddForce(this.transform.TransformDirection(new Vector3(-10, 100, 5000)));
                            if (PlayerPrefs.GetString("SoundOn") == "True")
                                AudioSource.PlayClipAtPoint(HeliRocketFireSound, this.transform.position);

                            model.GetComponent<Animation>().Stop(moveAnim.name);
                            model.GetComponent<Animation>()[attackAnim.name].layer = 2;
                            model.GetComponent<Animation>().Play(attackAnim.name);
                            isRocketFire = true;
                            Invoke("HideRocket", 3);
                        }
                        else
                            Destroy(prefebRL.gameObject);
                    }

                    // since rocket is looping appearing, make it unavailable after spawning so that it cannot appear until direction change is triggered
                    rkt.gameObject.transform.localPosition = new Vector3(100, 100.294334f, 100);
                }
            }
        }
    }
    /// <summary>
    /// Deactivates the whole soldier object, which also stops its Update and scheduled Invokes.
    /// </summary>
    public virtual void DeathCall() {
        gameObject.SetActive(false);
    }

    public virtual void Main() {
    }
}
