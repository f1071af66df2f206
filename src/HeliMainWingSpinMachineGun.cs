/*
 * Spins a helicopter's two rotors each frame and, while HeliInstantiate.isRotateTowardsPlayer is
 * false and the "SoundOn" preference reads "True", plays a battle clip at most once per 18
 * seconds. Update clears playHeliMusic after playing, and a delayed turnOnHeliMusic call sets it
 * again.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliMainWingSpinMachineGun : MonoBehaviour
{
	/// <summary>
	/// Invoke in Update calls this by its string name, so renaming it silently stops the clip from
	/// repeating.
	/// </summary>
	public virtual void turnOnHeliMusic() => playHeliMusic = true;

	[NonSerialized]
	public static bool isFire = true;

	public GameObject backFan;

	public GameObject topfan;

	public float wingsSpeed = 1000f;

	public GameObject heliMuzzelFlash;

	private GameObject prefebgunBullet;

	public GameObject gunBullet;

	[NonSerialized]
	public static bool isWait;

	public GameObject targetPoint;

	private bool playHeliMusic = true;

	public AudioClip helimusic;

	[NonSerialized]
	public static int helihealth1 = 5;

	[NonSerialized]
	public static int helihealth2 = 5;

	[NonSerialized]
	public static int helihealth3 = 5;

	[NonSerialized]
	public static int helihealth4 = 5;

	[NonSerialized]
	public static int helihealth5 = 5;

	[NonSerialized]
	public static int helihealth6 = 5;

	[NonSerialized]
	public static int helihealth7 = 5;

	[NonSerialized]
	public static int helihealth8 = 5;

	[NonSerialized]
	public static int helihealth9 = 5;

	[NonSerialized]
	public static int helihealth10 = 5;

	[NonSerialized]
	public static int helihealth11 = 5;

	[NonSerialized]
	public static int helihealth12 = 5;

	public virtual void Update()
	{
		// Scaling by Time.deltaTime gives wingsSpeed degrees per second; at 1000 that is about
		// 16.7 degrees per frame at 60 fps.
		backFan.transform.Rotate(wingsSpeed * Time.deltaTime, 0f, 0f);
		topfan.transform.Rotate(0f, 0f, wingsSpeed * Time.deltaTime);
		if (HeliInstantiate.isRotateTowardsPlayer)
		{
			blink();
		}
		else
		{
			if (!HeliInstantiate.isRotateTowardsPlayer && PlayerPrefs.GetString("SoundOn") == "True" && playHeliMusic)
			{
				Debug.Log("Play battle music");
				GetComponent<AudioSource>().PlayOneShot(helimusic);
				// Clearing the flag before the delayed re-enable is what stops PlayOneShot from
				// starting a new copy every frame.
				playHeliMusic = false;
				Invoke("turnOnHeliMusic", 18f);
			}
		}
	}

	public virtual void blink()
	{
	}

	public virtual void Main()
	{
	}
}
