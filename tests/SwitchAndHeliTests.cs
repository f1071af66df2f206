/*
 * Tests the scripts that switch enemy behaviour on and off by time or by event, and the helicopter
 * flight, rotor and weapon scripts. Each test builds objects with Scene, steps the engine for set
 * spans of game time, and checks active and enabled states, positions and the static flags the
 * scripts share. Every test resets the scene first because those flags and the spawn log outlive a
 * single test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SwitchAndHeliTests
{
	[Theory]
	[InlineData(typeof(parachuteenemyactivation))]
	[InlineData(typeof(parachuteenemyactivation1))]
	public void ParachuteShowsFromOnePointTwoToSevenPointTwoSecondsAndTheTroopWakesAtSix(Type script)
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		MarineTroopSit marine = Scene.Enemy<MarineTroopSit>(player, new Vector3(0, 0, 40), "ParachuteEnemy");
		GameObject chute = Scene.Make("Parachute");
		MonoBehaviour activation = (MonoBehaviour)Scene.Make("Switch").AddComponent(script);
		Scene.Set(activation, "script1", marine);
		Scene.Set(activation, "b", chute);
		// After 1 s neither is on, and by 1.4 s the parachute shows; the troop is still off at 5.9
		// s and on at 6.2 s, while the parachute stays until 6.2 s and is hidden by 7.4 s.
		Engine.Run(1f);
		Assert.False(chute.active);
		Assert.False(marine.enabled);
		Engine.Run(0.4f);
		Assert.True(chute.active);
		Engine.Run(4.5f);
		Assert.False(marine.enabled);
		Engine.Run(0.3f);
		Assert.True(marine.enabled);
		Assert.True(chute.active);
		Engine.Run(1.2f);
		Assert.False(chute.active);
	}

	[Fact]
	public void TroopsPatrolUntilThePlayerFiresThenTheirAITakesOver()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		player.AddComponent<FPSInputController>();
		MarineTroopSit patroller = Scene.Enemy<MarineTroopSit>(player, new Vector3(0, 0, 30), "PatrolEnemy");
		PatrolBehavior patrol = patroller.gameObject.AddComponent<PatrolBehavior>();
		patrol.waypoints = new[] { Scene.Make("A", null, new Vector3(10, 0, 30)).transform, Scene.Make("B", null, new Vector3(10, 0, 40)).transform };
		patrol.speed = 5;
		EnemyScriptActiveDeactive both = patroller.gameObject.AddComponent<EnemyScriptActiveDeactive>();
		both.patrolScript = patrol;
		both.AIscript = patroller;
		MarineTroopSit guard = Scene.Enemy<MarineTroopSit>(player, new Vector3(0, 0, -30));
		guard.gameObject.AddComponent<EnemyScriptActiveDeactive1>().AIscript = guard;

		// At speed 5 the patroller takes 2 s to reach A, 10 units along x, then 2 s to reach B, 10
		// units along z, then spends 1 s heading back toward A, ending near z 35.
		Engine.Run(5f);
		Assert.InRange(patroller.transform.position.z, 34.8f, 35.2f);
		Assert.Equal(10f, patroller.transform.position.x, 3);
		Assert.True(patrol.enabled);
		Assert.False(patroller.enabled || guard.enabled);

		Input.SetButton("Fire1", true);
		Engine.Run(0.5f);
		Assert.False(patrol.enabled);
		Assert.True(patroller.enabled && guard.enabled);
		Assert.InRange(patroller.transform.position.z, 34.8f, 35.2f);

		Input.SetButton("Fire1", false);
		Engine.Run(0.5f);
		Assert.True(patrol.enabled);
		Assert.False(patroller.enabled || guard.enabled);
		// Half a second back on patrol at speed 5 moves it 2.5 units on toward A, from 35 to 32.5.
		Assert.InRange(patroller.transform.position.z, 32.3f, 32.7f);
	}

	[Theory]
	[InlineData(typeof(SoldierAcitve), typeof(StaticEnemyAI1))]
	[InlineData(typeof(SoldierActive123), typeof(RocketSoldierAI))]
	public void ParachutistHandsOverToItsGroundAIOnLanding(Type script, Type ground)
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		Scene.Make("Rocket", Scene.Make("Marine_Troop_RocketGun").transform).AddComponent<TrailRenderer>();
		StairSoldierAI falling = Scene.Enemy<StairSoldierAI>(player, new Vector3(0, 10, 20), "ParachuteEnemy");
		MonoBehaviour landed = Scene.Wire((MonoBehaviour)falling.gameObject.AddComponent(ground), player);
		landed.enabled = false;
		MonoBehaviour handover = (MonoBehaviour)falling.gameObject.AddComponent(script);
		Scene.Set(handover, "beforeLanding", falling);
		Scene.Set(handover, "afterLanding", landed);
		Scene.Set(handover, "terrainGround", Scene.Make("Ground", null, new Vector3(0, 0, 20)).transform);
		Scene.Set(handover, "distanceFromGround", 1f);
		Engine.Run(1f);
		// Having fallen from 10 to 6, it is still well above the ground at 0 plus a
		// distanceFromGround of 1, so the falling AI runs and the ground AI waits.
		Assert.Equal(6f, falling.transform.position.y, 3);
		Assert.True(falling.enabled);
		Assert.False(landed.enabled);

		// Only SoldierActive123 holds off the handover while its static enemyDead flag is set; the
		// flag is cleared before the last frame, by which both scripts must have handed over.
		if (handover is SoldierActive123) SoldierActive123.enemyDead = true;
		Engine.Run(1.5f);
		Assert.Equal(handover is SoldierActive123, falling.enabled);
		Assert.Equal(handover is SoldierAcitve, landed.enabled);

		SoldierActive123.enemyDead = false;
		Engine.Frame();
		Assert.False(falling.enabled);
		Assert.True(landed.enabled);
	}

	[Fact]
	public void SpawnerBringsEachOfItsEightEnemiesOnceAtItsCube()
	{
		Scene.Reset();
		EnemySpawner spawner = Scene.Make("Spawner").AddComponent<EnemySpawner>();
		for (int i = 1; i <= 8; i++)
		{
			Scene.Make("para_cube_" + i, null, new Vector3(i, 0, 0));
			Scene.Set(spawner, "enemy" + i, Scene.Shots("Enemy" + i));
		}
		Engine.Run(33f);
		// Character 5 is the digit after "Enemy" in each clone name, so this is the spawn order by
		// prefab.
		Assert.Equal(new[] { 2, 1, 3, 4, 6, 5, 7, 8 }, Shot.log.Select(s => s.name[5] - '0'));
		float[] delays = { 6, 7, 9, 13, 25, 26, 28, 32 };
		// Pairing the log with the sorted delays requires each spawn within 0.1 s after its delay:
		// enemy 2 at 6 s, enemy 1 at 7 s, enemy 3 at 9 s, and so on to enemy 8 at 32 s.
		Assert.All(Shot.log.Zip(delays.OrderBy(d => d)), p => Assert.InRange(p.First.time, p.Second, p.Second + 0.1f));
		Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("Enemy3(Clone)").transform.position);

		// Destroying a spawned enemy and running 8 s more must not bring any prefab back.
		UnityEngine.Object.Destroy(GameObject.Find("Enemy1(Clone)"));
		Engine.Run(8f);
		Assert.Equal(8, Shot.log.Count);
	}

	[Fact]
	public void HelicopterFliesInDropsTheRopeThenSignalsDepartureAndJumpOut()
	{
		Scene.Reset();
		GameObject heli = Scene.Make("Heli", null, new Vector3(0, 10, 0));
		HeliAI flight = heli.AddComponent<HeliAI>();
		flight.target = Scene.Make("LandingPoint", null, new Vector3(0, 2, 0)).transform;
		flight.rope = Scene.Make("Rope", heli.transform);
		flight.maxMovementSpeed = 5;
		flight.verticalDistance = 2;
		HeliAIReturn.heliDepart = HeliAI.heliEnemiesJumpOut = false;
		Engine.Run(1f);
		// One second at speed 5 takes it down from 10 to 5, still above the landing point at 2.
		Assert.Equal(5f, heli.transform.position.y, 2);
		Assert.False(flight.rope.active);
		Assert.True(HeliAI.heliArrival);

		// The rope is down by 9.8 s; between 9.8 and 10.2 s arrival turns off and departure turns
		// on, and the jump-out flag follows within another second.
		Engine.Run(8.8f);
		Assert.True(flight.rope.active);
		Assert.True(HeliAI.heliArrival);
		Assert.False(HeliAIReturn.heliDepart);
		Engine.Run(0.4f);
		Assert.False(HeliAI.heliArrival);
		Assert.True(HeliAIReturn.heliDepart);
		Assert.False(HeliAI.heliEnemiesJumpOut);
		Engine.Run(1f);
		Assert.True(HeliAI.heliEnemiesJumpOut);

		flight.enabled = false;
		// Once HeliAIReturn is added, both static flags must read false after its first second,
		// while it flies toward the exit at z -50.
		HeliAIReturn away = heli.AddComponent<HeliAIReturn>();
		away.target = Scene.Make("Exit", null, new Vector3(0, 0, -50)).transform;
		away.verticalDistance = 20;
		away.maxMovementSpeed = 5;
		Engine.Run(1f);
		Assert.False(HeliAIReturn.heliDepart);
		Assert.False(HeliAI.heliEnemiesJumpOut);
		Assert.InRange(heli.transform.position.z, -5f, -4f);
		Assert.InRange(heli.transform.position.y, 1.5f, 2.5f);
	}

	[Theory]
	[InlineData(typeof(HeliMainWing), "topfan", -0.342f, 0.94f, 0f)]
	[InlineData(typeof(HeliMenuWingSpin), "topfan", -0.342f, 0.94f, 0f)]
	[InlineData(typeof(HeliMenuWingSpin), "backFan", 0f, 0.94f, 0.342f)]
	[InlineData(typeof(HeliMainWingSpinMenu2), "backFan", 0f, 0.94f, 0.342f)]
	[InlineData(typeof(HeliBackWingSpin), "backFan", 0f, 0.94f, 0.342f)]
	public void RotorsTurnByTheirWingSpeedEachFrame(Type script, string fan, float x, float y, float z)
	{
		Scene.Reset();
		GameObject heli = Scene.Make("Heli");
		MonoBehaviour spin = (MonoBehaviour)heli.AddComponent(script);
		GameObject rotor = Scene.Make(fan, heli.transform);
		foreach (string field in new[] { "topfan", "backFan" })
			if (script.GetField(field) != null) Scene.Set(spin, field, field == fan ? rotor : Scene.Make("other", heli.transform));
		// 0.94 and 0.342 are the cosine and sine of 20 degrees. In one 0.02 s frame the top fan
		// has turned 20 degrees about z, tipping its up vector toward -x, and the back fan 20
		// degrees about x, tipping its up vector toward +z.
		Engine.Frame(0.02f);
		Vector3 up = rotor.transform.rotation * Vector3.up;
		Assert.Equal(x, up.x, 2);
		Assert.Equal(y, up.y, 2);
		Assert.Equal(z, up.z, 2);
	}

	[Fact]
	public void HelicopterWeaponsFireWhileItTurnsTowardThePlayer()
	{
		Scene.Reset();
		GameObject player = Scene.Player(new Vector3(20, 0, 0));
		GameObject heli = Scene.Make("Heli");
		heli.AddComponent<AudioSource>();
		GameObject gun = Scene.Make("Gun", heli.transform);
		GameObject rocket = Scene.Make("Rocket", gun.transform), sound = Scene.Make("HeliGunSound", gun.transform);
		GameObject flash = Scene.Make("muzzleFlash", gun.transform);
		Scene.Make("HeliGunSound", flash.transform);
		GameObject shell = Scene.Make("HeliBullet", heli.transform);
		shell.AddComponent<Rigidbody>();
		var launcher = heli.AddComponent<HeliMainWingRL>();
		var music = heli.AddComponent<HeliMainWingSpinMachineGun>();
		var machineGun = heli.AddComponent<HeliWingGunController>();
		foreach (MonoBehaviour weapon in new MonoBehaviour[] { launcher, music, machineGun })
		{
			Scene.Set(weapon, "backFan", Scene.Make("BackFan", heli.transform));
			Scene.Set(weapon, "topfan", Scene.Make("TopFan", heli.transform));
			Scene.Set(weapon, "heliMuzzelFlash", flash);
			Scene.Set(weapon, "targetPoint", player);
		}
		launcher.SPlayerRotation = player.GetComponent<PlayerRotation>();
		music.helimusic = new AudioClip("battle", 60f);
		machineGun.prefebgunBullet = shell;
		HeliInstantiate turner = heli.AddComponent<HeliInstantiate>();
		turner.enabled = false;
		PlayerPrefs.SetString("SoundOn", "True");
		// At 17.9 s no weapon object is shown and the heli's source has played one clip, and a
		// second clip plays by 18.1 s.
		Engine.Run(17.9f);
		Assert.False(rocket.active || sound.active || flash.active);
		Assert.Single(heli.audio.played);
		Engine.Run(0.2f);
		Assert.Equal(2, heli.audio.played.Count);

		turner.enabled = true;
		// With turning on, 0.5 s at the 2 rad/s checked in HelperTests turns the heli 1 rad toward
		// the player at +x, and cos 1 ≈ 0.54 lies in the asserted range.
		Engine.Run(0.5f);
		Assert.True(rocket.active && sound.active && flash.active && shell.active);
		Assert.InRange(Vector3.Dot(heli.transform.forward, Vector3.forward), 0.5f, 0.75f);
		Assert.Equal(1000f, shell.rigidbody.velocity.magnitude, 0);
		GamePlay.isPause = true;
		Engine.Frame();
		Assert.False(sound.active);
		GamePlay.isPause = false;
		Engine.Frame();
		Assert.True(sound.active);
		// Once SoundOn is no longer "True", the sounds and the bullet go off within 1.5 s plus up
		// to ten more frames, and the bullet is put back 5 units above the muzzle flash.
		PlayerPrefs.SetString("SoundOn", "False");
		Engine.Run(1.5f);
		for (int i = 0; i < 10 && shell.active; i++) Engine.Frame();
		Assert.False(sound.active || flash.transform.Find("HeliGunSound").gameObject.active || shell.active);
		Assert.Equal(flash.transform.position + new Vector3(0, 5, 0), shell.transform.position);
		Engine.Frame();
		Assert.True(shell.active);
		Assert.Equal(2, heli.audio.played.Count);

		// Turning off the turning script stops the rocket and flash by the next frame, and the
		// bullet is off within 2.5 s.
		turner.enabled = false;
		Engine.Frame();
		Assert.False(rocket.active || flash.active);
		Engine.Run(2.5f);
		Assert.False(shell.active);
	}
}
