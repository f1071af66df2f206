/*
 * Checks the radar's placement and blips, the splash screen's timing, the music-off sign and the
 * screenshot key. Each test builds the objects, runs frames, and then reads what GUI recorded as
 * drawn, the level loaded, an object's active state or the files written.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests
{
	static Radar MakeRadar(Transform center)
	{
		Radar radar = Scene.Make("Radar").AddComponent<Radar>();
		radar.centerObject = center;
		radar.radarBG = Scene.Texture("radarBG");
		radar.blipChasing = Scene.Texture("blip");
		return radar;
	}

	[Theory]
	[InlineData(radarLocationValues.topLeft, 76.8f, 128f)]
	[InlineData(radarLocationValues.topCenter, 512f, 128f)]
	[InlineData(radarLocationValues.topRight, 1203.2f, 128f)]
	[InlineData(radarLocationValues.middleLeft, 76.8f, 288f)]
	[InlineData(radarLocationValues.middleCenter, 512f, 288f)]
	[InlineData(radarLocationValues.middleRight, 1203.2f, 288f)]
	[InlineData(radarLocationValues.bottomLeft, 76.8f, 643.2f)]
	[InlineData(radarLocationValues.bottomCenter, 512f, 643.2f)]
	[InlineData(radarLocationValues.bottomRight, 1203.2f, 643.2f)]
	[InlineData(radarLocationValues.custom, 300f, 200f)]
	public void RadarSitsWhereItsLocationSaysAtItsSizePercent(radarLocationValues location, float x, float y)
	{
		Scene.Reset();
		Radar radar = MakeRadar(Scene.Make("Center").transform);
		radar.radarLocation = location;
		radar.mapCenterCustom = new Vector2(300, 200);
		Engine.Frame();
		// Each expected pair is the centre, found by adding half of 192 to the corner; the left
		// centre lies 76.8 in from the left edge, and the right and bottom centres lie 76.8 in
		// from 1280 and 720.
		Rect bg = GUI.drawn.Single(d => d.texture == radar.radarBG).screenRect;
		Assert.Equal(192f, bg.width, 3);
		Assert.Equal(192f, bg.height, 3);
		Assert.Equal(x, bg.x + 96f, 3);
		Assert.Equal(y, bg.y + 96f, 3);
	}

	[Fact]
	public void PlayersBlipGoesByDistanceAndBearingFromTheCenterAndOnlyWithinReach()
	{
		Scene.Reset();
		GameObject center = Scene.Make("Center");
		Radar radar = MakeRadar(center.transform);
		radar.radarLocation = radarLocationValues.custom;
		radar.mapCenterCustom = new Vector2(300, 200);
		GameObject eye = Scene.Make("Main Camera", null, new Vector3(0, 0, 10), "MainCamera");
		Func<Rect?> blip = () => GUI.drawn.Where(d => d.texture == radar.blipChasing).Select(d => (Rect?)d.screenRect).SingleOrDefault();

		Engine.Frame();
		// With the centre at the origin, the camera 10 units ahead puts the blip at (300,197);
		// moving the camera 10 units to the right shifts the blip 3 right and 3 down.
		Assert.Equal(new Rect(300, 197, 6, 6).ToString(), blip().ToString());
		eye.transform.position = new Vector3(10, 0, 0);
		Engine.Frame();
		Assert.Equal(new Rect(303, 200, 6, 6).ToString(), blip().ToString());
		// Turning the centre 90 degrees about y puts the camera at +x straight ahead of it, so the
		// blip returns to its first place.
		center.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.Frame();
		Assert.Equal(new Rect(300, 197, 6, 6).ToString(), blip().ToString());
		// At 321 units the camera is out of the radar's reach, so only the background is drawn.
		eye.transform.position = new Vector3(0, 0, 321);
		Engine.Frame();
		Assert.Null(blip());
		Assert.Single(GUI.drawn);

		radar.blip = Scene.Texture("enemy");
		radar.blipSniper = Scene.Texture("sniper");
		Scene.Make("Tank", null, new Vector3(10, 0, 0), "TankBody");
		Scene.Make("Sniper", null, new Vector3(0, 0, -10), "SniperEnemy");
		Engine.Frame();
		Assert.Contains(GUI.drawn, d => d.texture == radar.blip);
		Assert.Contains(GUI.drawn, d => d.texture == radar.blipSniper);
	}

	[Fact]
	public void SplashCoversTheScreenAndLoadsTheMenuAfterFiveSeconds()
	{
		Scene.Reset();
		SplashScreen splash = Scene.Make("Splash").AddComponent<SplashScreen>();
		splash.splashTexture = Scene.Texture("splash");
		Engine.Frame();
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height).ToString(), GUI.drawn.Single(d => d.texture == splash.splashTexture).screenRect.ToString());
		// Between 4.9 and 5.1 s the loaded level changes from 0 to 1.
		Engine.Run(4.9f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MusicOffSignShowsUnlessMusicOnIsTrue()
	{
		Scene.Reset();
		GameObject sign = Scene.Make("MusicOff");
		Scene.Make("Music").AddComponent<BackgroundMusic>().musicOff = sign;
		// Only the exact string "True" hides the sign; lower-case "true" shows it, and the last
		// case checks that the sign hides again.
		foreach (var (setting, shown) in new[] { ("True", false), ("False", true), ("true", true), ("True", false) })
		{
			PlayerPrefs.SetString("Music On", setting);
			Engine.Frame();
			Assert.Equal(shown, sign.active);
		}
	}

	[Fact]
	public void KeyGSavesANumberedScreenshotAndTheNumberGoesOnInALaterRun()
	{
		Scene.Reset();
		string before = Directory.GetCurrentDirectory(), folder = Directory.CreateTempSubdirectory().FullName;
		Directory.SetCurrentDirectory(folder);
		try
		{
			Scene.Make("Camera").AddComponent<takeScreenShot>();
			Engine.Frame();
			Input.PressKey(KeyCode.G);
			Engine.Frame();
			Engine.Frame();
			Input.PressKey(KeyCode.G);
			Engine.Frame();
			// Setting the prefs path anew between presses stands for a later run, and the counter
			// must carry on from it, reaching 3 after three shots.
			PlayerPrefs.path = PlayerPrefs.path;
			Input.PressKey(KeyCode.G);
			Engine.Frame();
			// f[^5] is the digit before ".png", so the files sort by shot number.
			string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f[^5]).ToArray();
			Assert.Equal(new[] { "ScreenShot-1280X720-0.png", "ScreenShot-640X1136-1.png", "ScreenShot-640X1136-2.png" }, files);
			byte[] png = File.ReadAllBytes(Path.Combine(folder, files[0]));
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
			// A PNG's width is the big-endian 32-bit value at bytes 16 to 19, in its IHDR header,
			// so the first shot must be 1280 wide.
			Assert.Equal(1280, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
			Assert.Equal(3, PlayerPrefs.GetInt("number"));
		}
		finally
		{
			// The working directory is restored even if an assertion fails, because later tests
			// share it.
			Directory.SetCurrentDirectory(before);
		}
	}
}
