/*
 * Drives each enemy script through simulated time and checks distances, playing clips, player
 * health and logged shots. Every test starts with Scene.Reset, builds a player and one or more
 * enemies with the Scene helpers, then advances the clock with Engine.Run or a single Engine.Frame
 * and asserts on the state that results. Theories repeat one scenario over several enemy scripts
 * passed as Type arguments. The tests treat the floats from Shot.Times as shot times and read
 * burst rhythm from the gaps between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Straight-line world distance between the enemy and the player; the asserts read it either to
	/// three decimal places or as a range.
	/// </summary>
	static float Away(Component enemy, GameObject player) { return Vector3.Distance(enemy.transform.position, player.transform.position); }

	[Fact]
	public void ZombieWaitsOutOfReachThenChasesAndBites()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		ZombiesAI zombie = Scene.Enemy<ZombiesAI>(player, new Vector3(0, 0, 40), "PatrolEnemy");
		Engine.Run(0.5f);
		// Precision 3 means equal to three decimal places, so a zombie placed 40 away must not
		// have moved at all in half a second.
		Assert.Equal(40f, Away(zombie, player), 3);

		// Ending 6.5 to 8 away after one second from a start at 12 means the zombie covered
		// between 4 and 5.5 units.
		zombie.transform.position = new Vector3(0, 0, 12);
		Engine.Run(1f);
		Assert.InRange(Away(zombie, player), 6.5f, 8f);
		Assert.True(zombie.animation.IsPlaying("moveAnim"));
		Assert.Equal(1000f, PlayerProperties.playerHealth);

		Engine.Run(1f);
		// It must stop between 4.5 and 5 away and bite; health dropping below 1000 is the only
		// damage check.
		Assert.InRange(Away(zombie, player), 4.5f, 5f);
		Assert.True(zombie.animation.IsPlaying("attackAnim"));
		Assert.True(PlayerProperties.playerHealth < 1000f);
	}

	[Theory]
	[InlineData(typeof(StaticEnemyAI), 510f)]
	[InlineData(typeof(StaticEnemyAI1), 60f)]
	[InlineData(typeof(StaticEnemyAI2), 80f)]
	[InlineData(typeof(SandbagEnemyAI), 60f)]
	[InlineData(typeof(StaticSandbagEnemyAI), 40f)]
	public void StaticSoldierHoldsBeyondItsActivationDistanceThenRunsUpAndShoots(Type script, float beyond)
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		MonoBehaviour soldier = Scene.Enemy(script, player, new Vector3(0, 0, beyond));
		Engine.Run(1f);
		// The soldier is placed at the distance given in InlineData (510 for StaticEnemyAI, 40 for
		// StaticSandbagEnemyAI) and must not move for a whole second.
		Assert.Equal(beyond, Away(soldier, player), 3);

		soldier.transform.position = new Vector3(0, 0, 12);
		Engine.Run(3f);
		Assert.InRange(Away(soldier, player), 4.5f, 5f);
		Assert.True(soldier.animation.IsPlaying("attackAnim"));
		Assert.True(PlayerProperties.playerHealth < 1000f);
	}

	[Theory]
	[InlineData(typeof(StaticEnemyAI))]
	[InlineData(typeof(SandbagEnemyAI))]
	[InlineData(typeof(SniperEnemyAI1))]
	[InlineData(typeof(MiniTankAI))]
	[InlineData(typeof(MiniTankAI123))]
	public void BurstIsFifteenShotsAFifthOfASecondApartThenAPauseOfTwoToThreeSeconds(Type script)
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		Scene.Make("PlayerSpawn");
		MonoBehaviour shooter = Scene.Enemy(script, player, new Vector3(0, 0, 4), "TankBody");
		Scene.Ranges(shooter, 20f);
		Engine.Run(7f);
		List<float> shots = Shot.Times("EnemyBullet");
		// Pairs each time with the next one: times 0, 0.2 and 0.45 give gaps 0.2 and 0.25.
		float[] gaps = shots.Zip(shots.Skip(1), (a, b) => b - a).ToArray();
		// At least 15 gaps means at least 16 shots. Gaps 0 to 13 fall inside a burst of 15 shots,
		// and gap 14 is the pause before the next burst, allowed 2 to 3.1 seconds.
		Assert.True(gaps.Length >= 15);
		Assert.All(gaps.Take(14), g => Assert.InRange(g, 0.2f, 0.25f));
		Assert.InRange(gaps[14], 2f, 3.1f);
	}

	[Fact]
	public void SoldierWalksUpThenFiresWithItsSoundUnmutedAfterThreeSeconds()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		Scene.Make("EnemyFireSound").AddComponent<AudioSource>();
		SoldierAI soldier = Scene.Enemy<SoldierAI>(player, new Vector3(0, 0, 12));
		soldier.localSpeed = 5;
		Engine.Run(1f);
		Assert.InRange(Away(soldier, player), 6.5f, 8f);
		// The fire sound starts muted, and no Flame is logged while the soldier is still walking.
		Assert.True(GameObject.Find("EnemyFireSound").audio.mute);
		Assert.Empty(Shot.Times("Flame"));

		Engine.Run(2.5f);
		Assert.InRange(Away(soldier, player), 3.5f, 4f);
		Assert.NotEmpty(Shot.Times("Flame"));
		// FreezePosition | FreezeRotation is 14 | 112 = 126, the same value as FreezeAll, so this
		// check and the stair soldier's check demand the same constraints.
		Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, soldier.rigidbody.constraints);
		Assert.False(GameObject.Find("EnemyFireSound").audio.mute);

		player.transform.position = new Vector3(0, 0, -10);
		Engine.Run(1f);
		Assert.InRange(Away(soldier, player), 8.5f, 9.5f);
	}

	[Fact]
	public void StairSoldierClimbsDownRunsToItsPostAndFires()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		StairSoldierAI soldier = Scene.Enemy<StairSoldierAI>(player, new Vector3(0, 8, 8));
		soldier.player2 = Scene.Make("Post", null, new Vector3(0, 0, -4)).transform;
		// The chained assignment gives both attackDist and runDistance the value 10.
		soldier.attackDist = soldier.runDistance = 10;
		Engine.Run(0.2f);
		// In the first 0.2 seconds it only drops from y 8 to 7.2 while z stays at 8, so the climb
		// down comes before any run.
		Assert.Equal(7.2f, soldier.transform.position.y, 3);
		Assert.Equal(8f, soldier.transform.position.z, 3);

		Engine.Run(0.8f);
		Assert.False(soldier.climbUp);
		Assert.True(soldier.animation.IsPlaying("runAnim"));
		Assert.InRange(soldier.transform.position.y, 5.9f, 6f);
		Assert.InRange(soldier.transform.position.z, 5f, 7f);
		Assert.Empty(Shot.Times("Flame"));

		Engine.Run(2f);
		Assert.InRange(soldier.transform.position.z, 3.8f, 4.2f);
		Assert.NotEmpty(Shot.Times("Flame"));
		Assert.Equal(RigidbodyConstraints.FreezeAll, soldier.rigidbody.constraints);
	}

	[Fact]
	public void MarineTroopAdvancesReloadsOnceThenHurtsThePlayerWhileHeAttacks()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		player.AddComponent<FPSInputController>();
		MarineTroopSit marine = Scene.Enemy<MarineTroopSit>(player, new Vector3(0, 0, 9));
		marine.health = 100;
		// Adds the Pointing_Standing clip to the Animation, because the test expects it to be
		// playing once Fire1 is released.
		marine.animation.AddClip(Scene.Clip("Pointing_Standing"), "Pointing_Standing");
		Input.SetButton("Fire1", true);
		Engine.Run(0.5f);
		Assert.True(marine.animation.IsPlaying("moveAnim"));
		Assert.Equal(1000f, PlayerProperties.playerHealth);
		Engine.Run(0.5f);
		Assert.True(marine.animation.IsPlaying("ReloadAnim"));
		Assert.InRange(Away(marine, player), 4.5f, 5f);

		Engine.Run(6f);
		// Half a point a frame while he attacks, and one flame for each sit, ready and fire cycle.
		Assert.InRange(PlayerProperties.playerHealth, 845f, 855f);
		Assert.Equal(4, Shot.Times("Flame").Count);
		Assert.Contains(marine.zombieAttack1, marine.audio.played);

		Input.SetButton("Fire1", false);
		float health = PlayerProperties.playerHealth;
		Engine.Run(1f);
		// With Fire1 released, a full second passes with no change in health.
		Assert.Equal(health, PlayerProperties.playerHealth);
		Assert.True(marine.animation.IsPlaying("Pointing_Standing"));
	}

	[Fact]
	public void SniperSwitchesCameraAndStopsTheOtherEnemiesForThreeAndAHalfSeconds()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		SniperEnemyAI sniper = Scene.Enemy<SniperEnemyAI>(player, new Vector3(0, 0, 20), "SniperEnemy");
		sniper.sniperOutRange = 25;
		sniper.camera1.SetActive(false);
		StaticEnemyAI other = Scene.Enemy<StaticEnemyAI>(player, new Vector3(12, 0, 0));
		Engine.Run(3f);
		Assert.True(SniperEnemyAI.enemiesStop);
		Assert.True(sniper.camera1.active);
		// Three seconds in, the other enemy is still exactly 12 away while enemiesStop is set; one
		// second later the flag is cleared and the enemy has closed in.
		Assert.Equal(12f, Away(other, player), 3);
		// Allows a loss of 70 to 100 points during the sniper's first three seconds.
		Assert.InRange(PlayerProperties.playerHealth, 900f, 930f);

		Engine.Run(1f);
		Assert.False(SniperEnemyAI.enemiesStop);
		Assert.False(sniper.camera1.active);
		Assert.True(Away(other, player) < 12f);
	}

	[Fact]
	public void SniperHoldsFireWhileThePlayerIsBeyondItsActivationDistance()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		SniperEnemyAI sniper = Scene.Enemy<SniperEnemyAI>(player, new Vector3(0, 0, 40), "SniperEnemy");
		sniper.sniperOutRange = 25;
		Engine.Run(1f);
		Assert.Equal(1000f, PlayerProperties.playerHealth);
		// Passes unless the sniper camera is active and enemiesStop is set at the same time.
		Assert.False(sniper.camera1.active && SniperEnemyAI.enemiesStop);
	}

	[Theory]
	[InlineData(typeof(SniperEnemyAI), "Daying_on_back")]
	[InlineData(typeof(StaticSandbagEnemyAI), "MG_Die_on_back")]
	[InlineData(typeof(SandbagEnemyAI), "Daying_on_back")]
	[InlineData(typeof(StaticEnemyAI), "MG_Die_on_back")]
	[InlineData(typeof(StaticEnemyAI1), "MG_Die_on_back")]
	[InlineData(typeof(StaticEnemyAI2), "MG_Die_on_back")]
	public void DyingEnemyNeitherShootsNorHurtsThePlayer(Type script, string dying)
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		MonoBehaviour enemy = Scene.Enemy(script, player, new Vector3(0, 0, 4));
		Scene.Ranges(enemy, 20f);
		if (enemy is SniperEnemyAI sniper) sniper.attackDist = 1;
		enemy.animation.AddClip(Scene.Clip(dying), dying);
		// ClampForever on layer 5 keeps the dying clip playing for the whole run, even after its
		// last frame.
		enemy.animation[dying].wrapMode = WrapMode.ClampForever;
		enemy.animation[dying].layer = 5;
		enemy.animation.Play(dying);
		Engine.Run(1f);
		Assert.Equal(1000f, PlayerProperties.playerHealth);
		Assert.Empty(Shot.Times("EnemyBullet"));
	}

	[Theory]
	[InlineData(typeof(StaticEnemyAI))]
	[InlineData(typeof(StaticEnemyAI1))]
	[InlineData(typeof(StaticSandbagEnemyAI))]
	[InlineData(typeof(SniperEnemyAI1))]
	[InlineData(typeof(SniperLayingEnemyAI))]
	public void AttackingEnemyRunsOneMuzzleFlameChain(Type script)
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		MonoBehaviour enemy = Scene.Enemy(script, player, new Vector3(0, 0, 4));
		Scene.Ranges(enemy, 20f);
		Engine.Run(3f);
		// Exactly one Flame entry is allowed after three seconds of attacking.
		Assert.Single(Shot.Times("Flame"));
	}

	[Fact]
	public void LyingSniperStandsItsColliderUpAndFiresWithinRange()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		SniperLayingEnemyAI sniper = Scene.Enemy<SniperLayingEnemyAI>(player, new Vector3(0, 10, 25), "SniperLyingEnemy");
		sniper.GetComponent<CapsuleCollider>().direction = 2;
		sniper.sniperOutRange = sniper.attackDist = 28;
		Engine.Run(1f);
		// Direction 2 is the capsule's z axis and 1 its y axis, so the lying sniper's collider
		// must have been stood upright.
		Assert.Equal(1, sniper.GetComponent<CapsuleCollider>().direction);
		Assert.True(sniper.animation.IsPlaying("attackAnim") && sniper.damageGO.active);
		Assert.False(sniper.animation.IsPlaying("fireReadyAnim"));
		Assert.InRange(Shot.Times("EnemyBullet").Count, 4, 6);

		// Lowering attackDist from 28 to 20 must, within a single frame, switch the sniper to
		// fireReadyAnim and deactivate damageGO.
		sniper.attackDist = 20;
		Engine.Frame();
		Assert.True(sniper.animation.IsPlaying("fireReadyAnim"));
		Assert.False(sniper.damageGO.active);
	}

	[Fact]
	public void RocketSoldierWalksInThenFiresARocketEveryTenSeconds()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		GameObject gun = Scene.Make("Marine_Troop_RocketGun");
		GameObject rocket = Scene.Make("Rocket", gun.transform);
		rocket.AddComponent<TrailRenderer>();
		rocket.AddComponent<Shot>();
		RocketSoldierAI soldier = Scene.Enemy<RocketSoldierAI>(player, new Vector3(0, 0, 15));
		Engine.Frame();
		// One frame after the start, the trail time of the rocket under the gun is 0.
		Assert.Equal(0f, rocket.GetComponent<TrailRenderer>().time);
		Assert.False(soldier.parachute.active);

		Engine.Run(12f);
		Assert.True(soldier.shouldNotRun);
		Assert.InRange(Away(soldier, player), 4.5f, 5f);
		List<float> rockets = Shot.Times("Rocket");
		// Twelve seconds allow two rockets, fired 10 seconds apart to two decimal places.
		Assert.Equal(2, rockets.Count);
		Assert.Equal(10f, rockets[1] - rockets[0], 2);
		Assert.Equal("Rocket", rocket.tag);
		// The fired copy, found by the "(Clone)" suffix that Instantiate adds, flies toward
		// negative z at more than 40 units per second.
		Assert.True(GameObject.Find("Rocket(Clone)").rigidbody.velocity.z < -40f);
		Engine.Run(3f);
		// Find returns null for a destroyed or inactive object, so three seconds later the clone
		// must be gone.
		Assert.Null(GameObject.Find("Rocket(Clone)"));
	}

	[Fact]
	public void MiniTanksTurnTheirGunsToThePlayerAndHurtHim()
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		Scene.Make("PlayerSpawn");
		PlayerPrefs.SetString("SoundOn", "True");
		MiniTankAI tank = Scene.Enemy<MiniTankAI>(player, new Vector3(10, 0, 0), "TankBody");
		MiniTankAI123 other = Scene.Enemy<MiniTankAI123>(player, new Vector3(-10, 0, 0), "TankBody");
		tank.attackDist = 20;
		Engine.Run(2f);
		// The tank at x 10 must point its local up along -x, and the one at x -10 along +x; each
		// faces x = 0.
		Assert.Equal(new Vector3(-1, 0, 0), tank.transform.TransformDirection(Vector3.up));
		Assert.Equal(new Vector3(1, 0, 0), other.transform.TransformDirection(Vector3.up));
		// 1000 - 2 * 12 = 976, so at least 24 points of health must be gone.
		Assert.True(PlayerProperties.playerHealth <= 1000f - 2 * 12);
		Assert.Contains(other.enemyAudio, other.audio.played);

		tank.attackDist = 5;
		int shots = Shot.Times("EnemyBullet").Count;
		Engine.Run(1f);
		// With attackDist cut to 5, the tank keeps firing: 4 to 6 more bullets within one second.
		Assert.InRange(Shot.Times("EnemyBullet").Count - shots, 4, 6);
	}

	[Theory]
	[InlineData(typeof(ZombiesAI))]
	[InlineData(typeof(StaticEnemyAI))]
	[InlineData(typeof(StaticEnemyAI2))]
	[InlineData(typeof(SandbagEnemyAI))]
	[InlineData(typeof(StaticSandbagEnemyAI))]
	[InlineData(typeof(SniperEnemyAI))]
	[InlineData(typeof(SniperEnemyAI1))]
	[InlineData(typeof(SniperLayingEnemyAI))]
	[InlineData(typeof(MarineTroopSit))]
	[InlineData(typeof(MiniTankAI))]
	public void EnemiesFreezeWhilePausedAndStandIdleOnceThePlayerIsDead(Type script)
	{
		Scene.Reset();
		GameObject player = Scene.Player();
		player.AddComponent<FPSInputController>();
		Input.SetButton("Fire1", true);
		MonoBehaviour enemy = Scene.Enemy(script, player, new Vector3(0, 0, 8));
		Scene.Ranges(enemy, 10f);
		// Collects the names of the script's public AnimationClip fields; the checks below test
		// whether each of these clips is playing.
		string[] clips = script.GetFields().Where(f => f.FieldType == typeof(AnimationClip)).Select(f => f.Name).ToArray();

		GamePlay.isPause = true;
		Engine.Run(1f);
		Assert.Equal(8f, Away(enemy, player), 3);
		Assert.Equal(1000f, PlayerProperties.playerHealth);
		Assert.Empty(Shot.log);
		// While the game is paused, no clip named by those fields may play, no shot is logged and
		// the enemy takes no step.
		Assert.DoesNotContain(clips, c => enemy.animation.IsPlaying(c));

		GamePlay.isPause = false;
		PlayerProperties.playerHealth = 0;
		Engine.Run(0.5f);
		Assert.Equal(8f, Away(enemy, player), 3);
		Assert.Equal(0f, PlayerProperties.playerHealth);
		Assert.Empty(Shot.log);
		// Once the player has 0 health, idleAnim is the only clip allowed to play, and only for
		// scripts that declare it, MarineTroopSit excepted; all other scripts must play none.
		// Assert.Equal compares the two sequences item by item.
		Assert.Equal(clips.Contains("idleAnim") && script != typeof(MarineTroopSit) ? new[] { "idleAnim" } : new string[0], clips.Where(c => enemy.animation.IsPlaying(c)));
	}
}
