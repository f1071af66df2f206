/*
 * Turns this enemy toward the object named PlayerSpawn and fires bursts of bullets while the game
 * is not paused. Update turns it and calls BulletFire each frame unless a cooldown is running.
 * BulletFire spaces shots by fireRate, counts them and starts the cooldown after each burst. The
 * isMachineFire flag, set by BulletFire, lets Update start the fire sound when the SoundOn
 * preference is "True" and nothing is already playing.
 */
using System;
using UnityEngine;
[Serializable]
public class MiniTankAI123 : MonoBehaviour {
    public Transform bullet;
    public Transform bulletPosition;
    public AudioClip enemyAudio;
    private float nextFire;
    private float fireRate;
    private float bulletSpeed;
    private int stopMiniTankFireing;
    private int countBullets;
    private bool isMachineFire;
    public PlayerRotation SPlayerRotation;
    public MiniTankAI123(){
        fireRate = 0.2f;
        bulletSpeed = 70f;
    }
    public virtual void Update() {
        if (!SPlayerRotation.isPause) {
            if (isMachineFire && !GetComponent<AudioSource>().isPlaying && PlayerPrefs.GetString("SoundOn") == "True") {
                this.GetComponent<AudioSource>().clip = enemyAudio;
                GetComponent<AudioSource>().Play();
                isMachineFire = true;
            }
            if (GameObject.Find("PlayerSpawn") == null) return;
            Vector3 playerPosition = GameObject.Find("PlayerSpawn").transform.position;
            // LookRotation of (this minus player) points away from the player, and Slerp closes a
            // 2*deltaTime share of the gap, about 3% per frame at 60 fps. Pitch is then forced to
            // 270 and roll to 0, so only yaw follows the player.
            Quaternion angle = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(this.transform.position - playerPosition), 2 * Time.deltaTime);
            Vector3 angles = angle.eulerAngles;
            angles.x = 270;
            angles.z = 0;
            this.transform.rotation = Quaternion.Euler(angles);
            if (Time.time > stopMiniTankFireing) {
                Invoke("BulletFire", 0);
            }
        }
    }
    public virtual void BulletFire() {
        if (Time.time > nextFire) {
            isMachineFire = true;
            Transform bulletClone = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
            // Velocity runs along this object's local y axis at 70 units per second, and each
            // clone ignores collisions with this shooter.
            bulletClone.GetComponent<Rigidbody>().velocity = this.transform.TransformDirection(new Vector3(0, bulletSpeed, 0));
            Physics.IgnoreCollision(bulletClone.GetComponent<Collider>(), this.GetComponent<Collider>(), true);
            Destroy(bulletClone.gameObject, 0.5f);
            nextFire = Time.time + fireRate;
            countBullets++;
            // The count resets after the 15th shot, so a burst lasts about 3 s at 0.2 s spacing.
            // The cooldown end is truncated to whole seconds: at Time.time 12.7 it becomes 15, and
            // firing resumes once Time.time passes 15.
            if (countBullets > 14) {
                countBullets = 0;
                stopMiniTankFireing = (int)(3 + Time.time);
                isMachineFire = false;
            }
        }
    }
    public virtual void Main() {
    }
}
