// Builds what a scene would hold, for the tests: the engine and the game's shared state start anew
// for each test, and the tests run one at a time since the engine is one world.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	public static void Reset()
	{
		Engine.Reset();
		Shot.log.Clear();
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.DeleteAll();
		PlayerProperties.playerHealth = 1000;
		GamePlay.isPause = false;
		FPSInputController.attack = false;
		SniperEnemyAI.enemiesStop = false;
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

	/// <summary>The player as the level holds it: its collider, health, rotation, camera and capsule.</summary>
	public static GameObject Player(Vector3 position = default)
	{
		GameObject player = Make("Player", null, position, "Player");
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		player.AddComponent<PlayerProperties>();
		player.AddComponent<PlayerRotation>();
		Make("Main Camera", player.transform, position + new Vector3(0, 0.5f, 0), "MainCamera").AddComponent<Camera>();
		Make("Capsule", player.transform, position, "Capsule");
		return player;
	}

	/// <summary>
	/// An enemy as its scene sets it up: collider, rigidbody and sound source, a clip for each of the
	/// script's clip fields on its Animation, its muzzle, flame and bullet prefabs, and the player's
	/// objects in the rest of its fields.
	/// </summary>
	public static T Enemy<T>(GameObject player, Vector3 position, string tag = "StaticEnemyRifle") where T : MonoBehaviour
	{
		return (T)Enemy(typeof(T), player, position, tag);
	}

	public static MonoBehaviour Enemy(System.Type script, GameObject player, Vector3 position, string tag = "StaticEnemyRifle")
	{
		GameObject go = Make(script.Name, null, position, tag);
		go.AddComponent<CapsuleCollider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Animation>();
		Make("Muzzle", go.transform, position + new Vector3(0, 0.5f, 1));
		return Wire((MonoBehaviour)go.AddComponent(script), player);
	}

	/// <summary>Fills an enemy script's fields as its scene does.</summary>
	public static MonoBehaviour Wire(MonoBehaviour ai, GameObject player)
	{
		GameObject go = ai.gameObject;
		Transform muzzle = go.transform.Find("Muzzle");
		foreach (FieldInfo f in ai.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value;
			string n = f.Name;
			if (f.FieldType == typeof(AnimationClip)) { value = Clip(n); go.animation.AddClip((AnimationClip)value, n); }
			else if (f.FieldType == typeof(AudioClip)) value = new AudioClip(n, 0.5f);
			else if (f.FieldType == typeof(Transform))
				value = n == "model" || n == "enemyForDist" || n == "zombieForDist" ? go.transform
					: n == "bullet" ? Bullet().transform
					: n == "bulletPosition" || n == "flamePos" || n == "posGo" ? muzzle : player.transform;
			else if (f.FieldType == typeof(GameObject))
				value = n == "flame" ? Shots("Flame") : n == "rocketPostion" ? muzzle.gameObject : Make(n, go.transform, go.transform.position);
			else if (f.FieldType == typeof(PlayerRotation)) value = player.GetComponent<PlayerRotation>();
			else if (f.FieldType == typeof(PlayerProperties)) value = player.GetComponent<PlayerProperties>();
			else continue;
			f.SetValue(ai, value);
		}
		return ai;
	}

	/// <summary>Sets whichever of the enemy script's attackDist and sniperOutRange it has.</summary>
	public static void Ranges(MonoBehaviour enemy, float range)
	{
		foreach (string field in new[] { "attackDist", "sniperOutRange" })
			if (enemy.GetType().GetField(field) is FieldInfo f) f.SetValue(enemy, System.Convert.ChangeType(range, f.FieldType));
	}

	/// <summary>A level-cleared script on the HUD, wired as its scene does to the enemy collection and the player's gameplay, radar and controls.</summary>
	public static MonoBehaviour Level(System.Type script, GameObject player, GameObject zombies)
	{
		var level = (MonoBehaviour)Make("HUD").AddComponent(script);
		Radar radar = player.AddComponent<Radar>();
		radar.centerObject = player.transform;
		Set(level, "zombieCollection", zombies);
		Set(level, "nextLevel", Texture("cleared"));
		Set(level, "gameCleardSkin", new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } });
		Set(level, "game", player.AddComponent<GamePlay>());
		Set(level, "radar", radar);
		Set(level, "controls", player.AddComponent<FPSInputController>());
		return level;
	}

	/// <summary>A prefab whose copies log when they come into play.</summary>
	public static GameObject Shots(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<Shot>();
		return go;
	}

	/// <summary>An enemy bullet: a small body that costs the player health where it hits.</summary>
	public static GameObject Bullet()
	{
		GameObject go = Shots("EnemyBullet");
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		go.AddComponent<MIniTanksBulletCollision>();
		return go;
	}

	/// <summary>Sets a public field by name, as the inspector would.</summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	/// <summary>Clicks the middle of a rectangle given in GUI coordinates.</summary>
	public static void ClickIn(Rect r) { Input.Click(r.x + r.width / 2, r.y + r.height / 2); }
}

/// <summary>Logs the game time at which each copy of its prefab comes into play.</summary>
public class Shot : MonoBehaviour
{
	public static readonly List<(string name, float time)> log = new List<(string, float)>();

	/// <summary>When the copies of that prefab came into play.</summary>
	public static List<float> Times(string prefab) { return log.Where(s => s.name == prefab + "(Clone)").Select(s => s.time).ToList(); }

	void Start() { log.Add((gameObject.name, Time.time)); }
}
