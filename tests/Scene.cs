// Builds what a scene would hold, for the tests: the engine and the game's shared state start anew
// for each test, and the tests run one at a time since the engine is one world.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	public static void Reset()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.DeleteAll();
		PlayerProperties.playerHealth = 1000;
		GamePlay.isPause = false;
		FPSInputController.attack = false;
	}

	public static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>A prefab: an inactive object that Instantiate copies.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject go = Make(name);
		go.SetActive(false);
		return go;
	}

	public static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(new AnimationClip(name, 1f), name);
		return animation;
	}

	public static AnimationClip Clip(string name) { return new AnimationClip(name, 1f); }

	public static Texture2D Texture(string name) { return new Texture2D(1, 1) { name = name }; }

	/// <summary>Sets a public field by name, as the inspector would.</summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	/// <summary>Clicks the middle of a rectangle given in GUI coordinates.</summary>
	public static void ClickIn(Rect r) { Input.Click(r.x + r.width / 2, r.y + r.height / 2); }
}
