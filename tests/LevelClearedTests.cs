/*
 * Runs each level-cleared script for one frame with one enemy left and for two frames after that
 * enemy is destroyed. It checks the overlay, the disabled controls, the saved cleared key and
 * which level each overlay button loads. A second test checks that the player's health stays at
 * the value it had when the level cleared.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelClearedTests
{
	[Theory]
	[InlineData(typeof(PlayerFire1), "level2cleared", 0, -1, 4)]
	[InlineData(typeof(PlayerFire2), "level3cleared", 0, -1, 5)]
	[InlineData(typeof(PlayerFire3), "level4cleared", 0, -1, 6)]
	[InlineData(typeof(PlayerFire4), "level5cleared", 0, -1, 7)]
	[InlineData(typeof(PlayerFire5), "level6cleared", -1, null, 0)]
	public void OverlayShowsOnceTheLastEnemyIsGoneAndItsButtonsLoadLevels(Type script, string key, int menu, int? retry, int next)
	{
		Scene.Reset();
		GameObject player = Scene.Make("Player", tag: "Player");
		GameObject zombies = Scene.Make("zombieCollection");
		GameObject enemy = Scene.Make("Enemy", zombies.transform);
		enemy.AddComponent<CapsuleCollider>();
		MonoBehaviour level = Scene.Level(script, player, zombies);
		var cleared = (Texture)script.GetField("nextLevel").GetValue(level);
		var radar = player.GetComponent<Radar>();
		var controls = player.GetComponent<FPSInputController>();
		// Level 3 stands for the level being played, and a -1 in the data means a button that
		// reloads it, which is checked as 3 below.
		Application.LoadLevel(3);

		Engine.Frame();
		Assert.DoesNotContain(GUI.drawn, d => d.texture == cleared);
		Assert.True(controls.enabled);
		Assert.Equal("", PlayerPrefs.GetString(key));

		UnityEngine.Object.Destroy(enemy);
		Engine.Frame();
		Engine.Frame();
		Assert.Contains(GUI.drawn, d => d.texture == cleared);
		Assert.False(controls.enabled || radar.enabled || player.GetComponent<GamePlay>().enabled);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal("true", PlayerPrefs.GetString(key));

		// Ordering the buttons by x lines them up left to right with the menu, retry and next
		// entries of loads.
		Rect[] buttons = GUI.drawn.Where(d => d.button).Select(d => d.screenRect).OrderBy(r => r.x).ToArray();
		Assert.Equal(retry == null ? 2 : 3, buttons.Length);
		int[] loads = retry == null ? new[] { menu, next } : new[] { menu, retry.Value, next };
		for (int i = 0; i < buttons.Length; i++)
		{
			Scene.ClickIn(buttons[i]);
			Engine.Frame();
			Assert.Equal(loads[i] < 0 ? 3 : loads[i], Application.loadedLevel);
			Application.LoadLevel(3);
		}
	}

	[Fact]
	public void ClearedLevelHoldsTheHealthItWasClearedWithAlsoWhenPlayedAgain()
	{
		for (int run = 0; run < 2; run++)
		{
			Scene.Reset();
			Scene.Level(typeof(PlayerFire3), Scene.Make("Player", tag: "Player"), Scene.Make("zombieCollection"));
			PlayerProperties.playerHealth = 600;
			Engine.Frame();
			// With the collection empty, the level clears on the first frame with health at 600,
			// so the later drop to 500 is undone; the loop shows this also holds on a second play.
			PlayerProperties.playerHealth = 500;
			Engine.Frame();
			Assert.Equal(600f, PlayerProperties.playerHealth);
		}
	}
}
