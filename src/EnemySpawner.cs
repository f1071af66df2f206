/*
 * Spawns each of eight enemy prefabs once, at the position of a scene object named para_cube_1 to
 * para_cube_8, after a fixed delay per enemy. Update schedules all eight spawn methods through
 * Invoke on every frame. Each spawn method checks its own instance field and counter, so only the
 * first call that gets through creates an enemy and later calls do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpawner : MonoBehaviour
{
	/// <summary>
	/// Prefabs to clone; enemyN is placed at the object named para_cube_N.
	/// </summary>
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject enemy7;
	public GameObject enemy8;
	/// <summary>
	/// The spawned clones; Unity's == null is also true once a clone is destroyed.
	/// </summary>
	private GameObject enemyIns1;
	private GameObject enemyIns2;
	private GameObject enemyIns3;
	private GameObject enemyIns4;
	private GameObject enemyIns5;
	private GameObject enemyIns6;
	private GameObject enemyIns7;
	private GameObject enemyIns8;
	/// <summary>
	/// Number of spawns per slot; once it reaches 1, that slot never spawns again, even after its
	/// clone is destroyed.
	/// </summary>
	public int instantiateCounter1;
	public int instantiateCounter2;
	public int instantiateCounter3;
	public int instantiateCounter4;
	public int instantiateCounter5;
	public int instantiateCounter6;
	public int instantiateCounter7;
	public int instantiateCounter8;
	public bool startInsTopEnemy;

	public virtual void Start()
	{
		// Zeroing here overrides any values set in the Inspector, so every slot can spawn once per
		// run.
		instantiateCounter1 = 0;
		instantiateCounter2 = 0;
		instantiateCounter3 = 0;
		instantiateCounter4 = 0;
		instantiateCounter5 = 0;
		instantiateCounter6 = 0;
		instantiateCounter7 = 0;
		instantiateCounter8 = 0;
	}

	public virtual void Update()
	{
		int randomValue = UnityEngine.Random.Range(0, 8);
		// The delays are in seconds from each frame's call, so the first spawns come about 6 s
		// (enemy2), 7 s (enemy1), 9 s, 13 s, 25 s (enemy6), 26 s (enemy5), 28 s and 32 s after the
		// first Update.
		Invoke("activateenemy1", 7);
		Invoke("activateenemy2", 6);
		Invoke("activateenemy3", 9);
		Invoke("activateenemy4", 13);
		Invoke("activateenemy5", 26);
		Invoke("activateenemy6", 25);
		Invoke("activateenemy7", 28);
		Invoke("activateenemy8", 32);
	}

	public virtual void activateenemy1()
	{
		// Both tests must pass; the counter alone already limits this slot to one spawn.
		if (enemyIns1 == null && instantiateCounter1 < 1)
		{
			// The counter is raised before Find; if no para_cube_1 exists, .transform throws and
			// the slot's single spawn is still used up.
			instantiateCounter1++;
			enemyIns1 = (GameObject)Instantiate(enemy1, GameObject.Find("para_cube_1").transform.position, Quaternion.identity);
		}
	}

	public virtual void activateenemy2()
	{
		if (enemyIns2 == null && instantiateCounter2 < 1)
		{
			instantiateCounter2++;
			enemyIns2 = (GameObject)Instantiate(enemy2, GameObject.Find("para_cube_2").transform.position, Quaternion.identity);
		}
	}

	public virtual void activateenemy3()
	{
		if (enemyIns3 == null && instantiateCounter3 < 1)
		{
			instantiateCounter3++;
			enemyIns3 = (GameObject)Instantiate(enemy3, GameObject.Find("para_cube_3").transform.position, Quaternion.identity);
		}
	}

	public virtual void activateenemy4()
	{
		if (enemyIns4 == null && instantiateCounter4 < 1)
		{
			instantiateCounter4++;
			enemyIns4 = (GameObject)Instantiate(enemy4, GameObject.Find("para_cube_4").transform.position, Quaternion.identity);
		}
	}

	public virtual void activateenemy5()
	{
		if (enemyIns5 == null && instantiateCounter5 < 1)
		{
			instantiateCounter5++;
			enemyIns5 = (GameObject)Instantiate(enemy5, GameObject.Find("para_cube_5").transform.position, Quaternion.identity);
		}
	}

	public virtual void activateenemy6()
	{
		if (enemyIns6 == null && instantiateCounter6 < 1)
		{
			instantiateCounter6++;
			enemyIns6 = (GameObject)Instantiate(enemy6, GameObject.Find("para_cube_6").transform.position, Quaternion.identity);
		}
	}

	public virtual void activateenemy7()
	{
		if (enemyIns7 == null && instantiateCounter7 < 1)
		{
			instantiateCounter7++;
			enemyIns7 = (GameObject)Instantiate(enemy7, GameObject.Find("para_cube_7").transform.position, Quaternion.identity);
		}
	}

	public virtual void activateenemy8()
	{
		// With the longest delay, 32 s, this is the last enemy to appear.
		if (enemyIns8 == null && instantiateCounter8 < 1)
		{
			instantiateCounter8++;
			enemyIns8 = (GameObject)Instantiate(enemy8, GameObject.Find("para_cube_8").transform.position, Quaternion.identity);
		}
	}
}
