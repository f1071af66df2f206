/*
 * Reacts when this projectile hits something, choosing the effect by the other object's tag. In
 * most listed cases it deactivates the object held in bullet and spawns an explosion prefab that
 * is destroyed after 3 s. Some cases also add a fire prefab that lasts 10 s, and some hide or
 * destroy the object that was hit. Each tag has its own if rather than else-if, but an object has
 * only one tag, so at most one branch runs per collision. Sound goes through PlayAudioClip only
 * when the SoundOn preference equals "True".
 */
using System;
using UnityEngine;
[Serializable]
public class RLBullet : MonoBehaviour {
    public Transform bullet;
    public GameObject prefebTankExplosion;
    public GameObject prefabTankFire;
    public GameObject prefabWallExplosion;
    public GameObject prefabWallFire;
    public GameObject brokenWall1;
    public GameObject brokenWall2;
    public GameObject brokenWall3;
    public GameObject drums1;
    public GameObject drums2;
    public GameObject drums3;
    public AudioClip explosionSound;
    public RLBullet(){
    }
    public virtual void Update() {
    }
    public virtual void OnCollisionEnter(Collision collision) {
        // Container: the hit object itself is deactivated, with an explosion and no fire.
        if (collision.gameObject.tag == "Container") {
            collision.gameObject.SetActive(false);
            this.bullet.gameObject.SetActive(false);
            GameObject explosion = Instantiate(prefabWallExplosion, this.transform.position, this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        // Drum tags: the assigned drums1, drums2 or drums3 object is the one deactivated, not
        // collision.gameObject, and wall explosion and fire prefabs are spawned.
        if (collision.gameObject.tag == "Drum1") {
            drums1.gameObject.SetActive(false);
            this.bullet.gameObject.SetActive(false);
            GameObject explosion = Instantiate(prefabWallExplosion, this.transform.position, this.transform.rotation) as GameObject;
            GameObject fire = Instantiate(prefabWallFire, this.transform.position, this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            Destroy(fire, 10);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        if (collision.gameObject.tag == "Drum2") {
            this.bullet.gameObject.SetActive(false);
            drums2.gameObject.SetActive(false);
            GameObject explosion = Instantiate(prefabWallExplosion, this.transform.position, this.transform.rotation) as GameObject;
            GameObject fire = Instantiate(prefabWallFire, this.transform.position, this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            Destroy(fire, 10);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        if (collision.gameObject.tag == "Drum3") {
            this.bullet.gameObject.SetActive(false);
            drums3.gameObject.SetActive(false);
            GameObject explosion = Instantiate(prefabWallExplosion, this.transform.position, this.transform.rotation) as GameObject;
            GameObject fire = Instantiate(prefabWallFire, this.transform.position, this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            Destroy(fire, 10);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        // TankBody: the tank is left untouched; only tank explosion and fire effects appear at the
        // impact point.
        if (collision.gameObject.tag == "TankBody") {
            this.bullet.gameObject.SetActive(false);
            GameObject explosion = Instantiate(prefebTankExplosion, this.transform.position, this.transform.rotation) as GameObject;
            GameObject fire = Instantiate(prefabTankFire, this.transform.position, this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            Destroy(fire, 10);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        if (collision.gameObject.tag == "Building") {
            this.bullet.gameObject.SetActive(false);
            GameObject explosion = Instantiate(prefebTankExplosion, this.transform.position, this.transform.rotation) as GameObject;
            // For buildings, the fire is shifted 0.5 units along world x from the impact point.
            GameObject fire = Instantiate(prefabTankFire, this.transform.position - new Vector3(0.5f, 0, 0), this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            Destroy(fire, 10);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        // Enemy soldiers of these five tags are destroyed outright instead of being deactivated.
        if (collision.gameObject.tag == "StaticEnemyRifle" || collision.gameObject.tag == "StaticEnemyGun" || collision.gameObject.tag == "PatrolEnemy" || collision.gameObject.tag == "SniperLyingEnemy" || collision.gameObject.tag == "SniperEnemy") {
            this.bullet.gameObject.SetActive(false);
            Destroy(collision.gameObject);
            GameObject explosion = Instantiate(prefebTankExplosion, this.transform.position, this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        // Concrete and Plane hits make only an explosion and sound.
        if (collision.gameObject.tag == "Concrete" || collision.gameObject.tag == "Plane") {
            this.bullet.gameObject.SetActive(false);
            GameObject explosion = Instantiate(prefebTankExplosion, this.transform.position, this.transform.rotation) as GameObject;
            Destroy(explosion, 3);
            if (PlayerPrefs.GetString("SoundOn") == "True")
                PlayAudioClip(explosionSound, this.transform.position, 1.0f);
        }
        // Untagged hits hide the bullet silently. Tags not listed anywhere here cause nothing, and
        // the bullet stays active.
        if (collision.gameObject.tag == "Untagged") {
            this.bullet.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Builds a temporary object at position with its own AudioSource. minDistance 50 keeps full
    /// volume within 50 units. The clip is also played through this object's own AudioSource at
    /// volume scale 2, so two copies sound at once. This requires an AudioSource on this object.
    /// The temporary object is destroyed after clip.length seconds, and the returned source is
    /// ignored by the callers here.
    /// </summary>
    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
        GameObject go = new GameObject("One shot audio");
        go.transform.position = position;
        AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
        source.clip = clip;
        source.volume = volume;
        source.minDistance = 50;
        source.Play();
        GetComponent<AudioSource>().PlayOneShot(clip, 2);
        Destroy(go, clip.length);
        return source;
    }
    public virtual void Main() {
    }
}
