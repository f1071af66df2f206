// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). Only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool IsAlive { get { return !destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.IsAlive; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Copies a GameObject, or a component's object, with its children and components; the copy is active.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map, true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object made in map.Values)
				if (made is MonoBehaviour mb) mb.RemapReferences(map);
			copy.SetActive(true);
			return map[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>Destroys the object after t seconds of game time; null is ignored.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Engine.ScheduleDestroy(obj, Time.time + t);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy
		{
			get { return IsAlive && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public Transform transform { get { return _transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			// SetActive(true) sends nothing in this stub, while Unity calls OnEnable (and Awake on
			// the first activation) on enabled scripts that become active; here only OnDisable is
			// sent, and only if the object was active in the hierarchy.
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			if (!value && was)
				foreach (Component c in GetComponentsInChildren(typeof(Behaviour)))
					if (((Behaviour)c).enabled) Engine.Send(c, "OnDisable");
			activeSelf = value;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			// The new component gets no Awake or OnEnable call here, unlike Unity, which sends
			// them during AddComponent on an active object.
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && c.IsAlive) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>Components of that type on this object and its descendants, active objects only.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}

		void Collect(Type type, List<Component> found)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && c.IsAlive) found.Add(c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(type, found);
		}

		public static GameObject Find(string name)
		{
			// The name is compared whole, so a path such as "Gun/Rocket" matches nothing here,
			// unlike Unity, which walks a name containing '/' as a hierarchy path.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that was never defined gives an empty array here (and null from FindWithTag),
			// unlike Unity, which throws.
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map, bool isRoot)
		{
			var copy = new GameObject(isRoot ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform || !c.IsAlive) continue;
				Component made = c.CloneComponent();
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.CloneTree(copy.transform, map, false);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool IsAlive { get { return !destroyed && gameObject != null && !gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }

		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				// Setting enabled to true sends no OnEnable here, unlike Unity, which calls it
				// when a script on an active object is enabled.
				if (_enabled && !value && gameObject != null && gameObject.activeInHierarchy) Engine.Send(this, "OnDisable");
				_enabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		List<string> invokes = new List<string>();

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time)
		{
			invokes.Add(methodName);
			Engine.Schedule(this, Time.time + time, () => { invokes.Remove(methodName); Engine.Call(this, methodName, true); }, false);
		}

		/// <summary>True while an Invoke of that method is pending.</summary>
		public bool IsInvoking(string methodName) { return invokes.Contains(methodName); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Action repeat = null;
			repeat = () =>
			{
				Engine.Call(this, methodName, true);
				Engine.Schedule(this, Time.time + repeatRate, repeat, false);
			};
			Engine.Schedule(this, Time.time + time, repeat, false);
		}

		/// <summary>Runs the routine to its first yield now, then resumes it as its yields come due.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
			return new Coroutine();
		}

		internal override Component CloneComponent()
		{
			var copy = (MonoBehaviour)base.CloneComponent();
			copy.started = false;
			copy.invokes = new List<string>();
			return copy;
		}

		/// <summary>Points fields that referred into the original hierarchy at the copy's counterparts.</summary>
		internal void RemapReferences(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(this) is Object o && map.TryGetValue(o, out Object made))
						f.SetValue(this, made);
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
