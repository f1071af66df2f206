/*
 * Checks that the string-joining extension puts the delimiter only between items, and that the
 * helicopter's turning script turns toward the Player-tagged object without passing it and clears
 * its static flag when disabled.
 */
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Fact]
	public void ToFormattedStringPutsTheDelimiterOnlyBetweenItems()
	{
		Assert.Equal("1,2,3", new[] { 1, 2, 3 }.ToFormattedString(","));
		Assert.Equal("a", new[] { "a" }.ToFormattedString(", "));
		Assert.Equal("", new int[0].ToFormattedString(","));
	}

	[Fact]
	public void RotateTowardPointTurnsTheHelicopterTwoRadiansASecondWithoutOvershooting()
	{
		Scene.Reset();
		Scene.Make("Player", position: new Vector3(10, 0, 0), tag: "Player");
		GameObject heli = Scene.Make("Heli");
		HeliInstantiate turner = heli.AddComponent<HeliInstantiate>();

		Engine.Frame(0.1f);
		// The arc cosine of the dot product is the angle turned so far: 0.1 s at 2 rad/s gives 0.2
		// rad.
		Assert.Equal(0.2f, (float)System.Math.Acos(Vector3.Dot(heli.transform.forward, Vector3.forward)), 3);
		Assert.True(HeliInstantiate.isRotateTowardsPlayer);
		Engine.Run(1f, 0.1f);
		Assert.Equal(1f, heli.transform.forward.x, 4);
		turner.enabled = false;
		Assert.False(HeliInstantiate.isRotateTowardsPlayer);
	}
}
