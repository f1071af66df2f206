// The start: does the host's part that Unity plays. It builds one small level in code (what the
// scene would hold), runs it, fires the player's shells at the two enemies and prints the level
// being played and cleared.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static GameObject Make(string name, Transform parent, Vector3 position, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(new AnimationClip(name, 1f), name);
		return animation;
	}

	static void Main()
	{
		// Prefs go to a file in the temp folder and are wiped first, so the level2cleared value
		// printed at the end can only come from this run.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "example-playerprefs.json");
		PlayerPrefs.DeleteAll();

		// The player, with its camera.
		GameObject player = Make("Player", null, Vector3.zero, "Player");
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		GamePlay game = player.AddComponent<GamePlay>();
		FPSInputController controls = player.AddComponent<FPSInputController>();
		player.AddComponent<PlayerProperties>();
		player.AddComponent<PlayerRotation>();
		// The camera sits 0.5 above the player, which is the height Fire spawns shells from.
		Make("Main Camera", player.transform, new Vector3(0, 0.5f, 0), "MainCamera").AddComponent<Camera>();

		// Two enemies under the zombie collection: a zombie to the east, a rifle soldier to the north.
		GameObject zombies = Make("zombieCollection", null, Vector3.zero);
		GameObject zombie = Enemy("Zombie", zombies, new Vector3(8, 0, 0), "PatrolEnemy", player);
		ZombiesAI zombieAI = zombie.AddComponent<ZombiesAI>();
		// These clip names match the clips Enemy adds to the Animation through Clips.
		zombieAI.moveAnim = new AnimationClip("walk", 1f);
		zombieAI.attackAnim = new AnimationClip("attack", 1f);
		zombieAI.idleAnim = new AnimationClip("idle", 1f);
		zombieAI.model = zombie.transform;
		zombieAI.zombieForDist = zombie.transform;
		zombieAI.playerForDist = player.transform;

		GameObject soldier = Enemy("Soldier", zombies, new Vector3(0, 0, 12), "StaticEnemyRifle", player);
		StaticEnemyAI soldierAI = soldier.AddComponent<StaticEnemyAI>();
		soldierAI.runAnim = new AnimationClip("walk", 1f);
		soldierAI.attackAnim = new AnimationClip("attack", 1f);
		soldierAI.idleAnim = new AnimationClip("idle", 1f);
		soldierAI.model = soldier.transform;
		soldierAI.enemyForDist = soldier.transform;
		soldierAI.playerForDist = player.transform;
		soldierAI.flame = Prefab("Flame");
		soldierAI.flamePos = soldierAI.bulletPosition = Make("Muzzle", soldier.transform, new Vector3(0, 0, 13.5f)).transform;
		// Built inactive like every prefab here, with the Rigidbody and collider that its copies
		// need to move and hit.
		GameObject enemyBullet = Prefab("EnemyBullet");
		enemyBullet.AddComponent<Rigidbody>();
		enemyBullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		enemyBullet.AddComponent<MIniTanksBulletCollision>();
		soldierAI.bullet = enemyBullet.transform;

		// The radar and the level-cleared overlay.
		GameObject hud = Make("HUD", null, Vector3.zero);
		Radar radar = hud.AddComponent<Radar>();
		radar.centerObject = player.transform;
		radar.radarBG = new Texture2D(1, 1) { name = "radarBG" };
		radar.blipChasing = new Texture2D(1, 1) { name = "blip" };
		PlayerFire1 level = hud.AddComponent<PlayerFire1>();
		level.zombieCollection = zombies;
		level.nextLevel = new Texture2D(1, 1) { name = "levelCleared" };
		level.gameCleardSkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
		level.game = game;
		level.radar = radar;
		level.controls = controls;

		// The player's shell, as the gun's prefab.
		GameObject shell = Prefab("Shell");
		shell.AddComponent<Rigidbody>();
		shell.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		shell.AddComponent<AudioSource>();
		bullet shellScript = shell.AddComponent<bullet>();
		shellScript.ShellVisual = Make("ShellVisual", shell.transform, Vector3.zero).transform;
		shellScript.prefebTankExplosion = Prefab("Explosion");
		shellScript.bloodEffect = Prefab("Blood");
		shellScript.explosionSound = new AudioClip("explosion", 1f);

		Input.SetButton("Fire1", true);
		// Two seconds pass before each shot and after the last, so the printout shows each enemy
		// before and after it is fired at.
		Play(2, zombies);
		Fire(shell, player, zombie);
		Play(2, zombies);
		Fire(shell, player, soldier);
		Play(2, zombies);

		foreach (GUIDraw d in GUI.drawn)
			if (d.texture == level.nextLevel) Console.WriteLine("overlay: " + d.texture.name + " at " + d.screenRect);
		Console.WriteLine("buttons on the overlay: " + GUI.drawn.FindAll(d => d.button).Count);
		Console.WriteLine("gameplay, radar and controls enabled: " + game.enabled + ", " + radar.enabled + ", " + controls.enabled);
		Console.WriteLine("level2cleared = " + PlayerPrefs.GetString("level2cleared"));
		// Engine.Frame runs between the click and the read of loadedLevel, so the click is handled
		// before the level is reported.
		Input.Click(Screen.width * 0.612f + Screen.height * 0.095f, Screen.height * 0.37f);
		Engine.Frame();
		Console.WriteLine("next level loaded: " + Application.loadedLevel);
	}

	/// <summary>
	/// Every enemy gets a CapsuleCollider, and Play counts those to report the enemies left. The
	/// player and the shells carry box colliders, so they never add to that count.
	/// </summary>
	static GameObject Enemy(string name, GameObject collection, Vector3 position, string tag, GameObject player)
	{
		GameObject enemy = Make(name, collection.transform, position, tag);
		enemy.AddComponent<CapsuleCollider>();
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<AudioSource>();
		Clips(enemy, "walk", "attack", "idle");
		return enemy;
	}

	/// <summary>A prefab: an inactive object that Instantiate copies.</summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		// Inactive, so physics neither moves nor collides it and the name and tag lookups skip it;
		// Instantiate hands back an active copy.
		go.SetActive(false);
		return go;
	}

	/// <summary>What the gun does: a shell from the player's camera, flying at the target.</summary>
	static void Fire(GameObject shell, GameObject player, GameObject target)
	{
		Vector3 from = player.transform.position + new Vector3(0, 0.5f, 0);
		var copy = (GameObject)UnityEngine.Object.Instantiate(shell, from, Quaternion.identity);
		// At 60 units a second the shell covers the zombie's 8.0 in about 0.13 s and the soldier's
		// 12.0 in about 0.20 s.
		copy.rigidbody.velocity = (target.transform.position - from).normalized * 60f;
		// The copy is destroyed after 3 s of game time whether or not it hits, so a shell that
		// misses does not stay in the scene.
		UnityEngine.Object.Destroy(copy, 3f);
		Console.WriteLine("fired at " + target.name);
	}

	static void Play(int seconds, GameObject zombies)
	{
		for (int i = 0; i < seconds; i++)
		{
			Engine.Run(1f);
			// Only live capsule colliders on active objects under zombieCollection are counted, so
			// the number drops once an enemy is destroyed or deactivated.
			Console.WriteLine(string.Format("t={0:F0}s health={1:F1} enemies left={2}", Time.time, PlayerProperties.playerHealth,
				zombies.GetComponentsInChildren(typeof(CapsuleCollider)).Length));
		}
	}
}
