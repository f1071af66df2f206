/*
 * Handles a shell's collisions by matching the struck object's tag against fixed strings, hiding
 * the shell's visual, and spawning effect prefabs at the impact point. Each tag is compared
 * against different strings, so at most one branch runs per hit. Effects are given timed
 * lifetimes: explosions last 3 seconds, fire 10 and blood 0.5. Sound plays only when the
 * PlayerPrefs string "SoundOn" equals exactly "True", and goes through PlayAudioClip.
 */
using System;
using UnityEngine;

[System.Serializable]
public class bullet : MonoBehaviour
{
	public Transform ShellVisual;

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

	public GameObject bloodEffect;

	public AudioClip explosionSound;

	public virtual void Update()
	{
	}

	/// <summary>
	/// Only the visual child is hidden in every branch; the shell object itself stays in the scene
	/// after this method.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Container")
		{
			// Containers are the only branch that deactivates the struck object directly.
			collision.gameObject.SetActive(false);
			ShellVisual.gameObject.SetActive(false);
			GameObject explosion = (GameObject)Instantiate(prefabWallExplosion, transform.position, transform.rotation);
			Destroy(explosion, 3f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		if (collision.gameObject.tag == "Drum1")
		{
			// Drum branches deactivate the drum held in the matching inspector field rather than
			// the collided object, so each Drum tag must pair with its field.
			drums1.gameObject.SetActive(false);
			ShellVisual.gameObject.SetActive(false);
			GameObject explosion = (GameObject)Instantiate(prefabWallExplosion, transform.position, transform.rotation);
			GameObject fire = (GameObject)Instantiate(prefabWallFire, transform.position, transform.rotation);
			Destroy(explosion, 3f);
			Destroy(fire, 10f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		if (collision.gameObject.tag == "Drum2")
		{
			ShellVisual.gameObject.SetActive(false);
			drums2.gameObject.SetActive(false);
			GameObject explosion = (GameObject)Instantiate(prefabWallExplosion, transform.position, transform.rotation);
			GameObject fire = (GameObject)Instantiate(prefabWallFire, transform.position, transform.rotation);
			Destroy(explosion, 3f);
			Destroy(fire, 10f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		if (collision.gameObject.tag == "Drum3")
		{
			ShellVisual.gameObject.SetActive(false);
			drums3.gameObject.SetActive(false);
			GameObject explosion = (GameObject)Instantiate(prefabWallExplosion, transform.position, transform.rotation);
			GameObject fire = (GameObject)Instantiate(prefabWallFire, transform.position, transform.rotation);
			Destroy(explosion, 3f);
			Destroy(fire, 10f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		if (collision.gameObject.tag == "TankBody")
		{
			ShellVisual.gameObject.SetActive(false);
			GameObject explosion = (GameObject)Instantiate(prefebTankExplosion, transform.position, transform.rotation);
			GameObject fire = (GameObject)Instantiate(prefabTankFire, transform.position, transform.rotation);
			Destroy(explosion, 3f);
			Destroy(fire, 10f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		if (collision.gameObject.tag == "Building")
		{
			ShellVisual.gameObject.SetActive(false);
			GameObject explosion = (GameObject)Instantiate(prefebTankExplosion, transform.position, transform.rotation);
			// Fire is offset half a unit along negative x from the impact point, unlike the tank
			// fire, which spawns exactly at impact.
			GameObject fire = (GameObject)Instantiate(prefabTankFire, transform.position - new Vector3(0.5f, 0f, 0f), transform.rotation);
			Destroy(explosion, 3f);
			Destroy(fire, 10f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		if (collision.gameObject.tag == "StaticEnemyRifle" || collision.gameObject.tag == "StaticEnemyGun" || collision.gameObject.tag == "PatrolEnemy" || collision.gameObject.tag == "SniperLyingEnemy" || collision.gameObject.tag == "SniperEnemy" || collision.gameObject.tag == "ParachuteEnemy")
		{
			ShellVisual.gameObject.SetActive(false);
			GameObject blood = (GameObject)Instantiate(bloodEffect, transform.position, transform.rotation);
			Destroy(blood, 0.5f);
			// Enemies are destroyed outright, not deactivated; blood and explosion still spawn at
			// the shell's position.
			Destroy(collision.gameObject);
			GameObject explosion = (GameObject)Instantiate(prefebTankExplosion, transform.position, transform.rotation);
			Destroy(explosion, 3f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		if (collision.gameObject.tag == "Concrete" || collision.gameObject.tag == "Plane")
		{
			ShellVisual.gameObject.SetActive(false);
			GameObject explosion = (GameObject)Instantiate(prefebTankExplosion, transform.position, transform.rotation);
			Destroy(explosion, 3f);
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				PlayAudioClip(explosionSound, transform.position, 1f);
			}
		}
		// Untagged hits only hide the shell, with no effect or sound.
		if (collision.gameObject.tag == "Untagged")
		{
			ShellVisual.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds a temporary positioned source so the sound plays at the impact point rather than on
	/// the shell.
	/// </summary>
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource audioSource = (AudioSource)go.AddComponent(typeof(AudioSource));
		audioSource.clip = clip;
		audioSource.volume = volume;
		// Under Unity's default rolloff, the sound stays at full volume within 50 units of the
		// impact.
		audioSource.minDistance = 50f;
		audioSource.Play();
		// Also plays the clip through this object's own audio component at a volume scale of 2, so
		// the shell needs an AudioSource attached.
		audio.PlayOneShot(clip, 2f);
		// The temporary object lives exactly as long as the clip; the returned source becomes
		// invalid after that.
		Destroy(go, clip.length);
		return audioSource;
	}
}
