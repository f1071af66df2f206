// Stand-in for the Unity engine: immediate-mode GUI, screen, input, cameras and textures. Each frame's
// OnGUI draws are kept with their screen rectangles; a button is pressed in the frame of a click
// inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A texture; missing art, so a blank placeholder with a name.</summary>
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	/// <summary>Host side: one thing an OnGUI pass drew, where it landed on the screen.</summary>
	public class GUIDraw
	{
		public Rect screenRect;
		public Texture texture;
		public Color color;
		public bool button;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		/// <summary>Host side: what the last OnGUI pass drew.</summary>
		public static List<GUIDraw> drawn = new List<GUIDraw>();
		internal static List<GUIDraw> drawing = new List<GUIDraw>();

		static Rect ToScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawing.Add(new GUIDraw { screenRect = ToScreen(position), texture = image, color = color });
		}

		/// <summary>True in the frame of a click inside the button.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = ToScreen(position);
			drawing.Add(new GUIDraw { screenRect = r, color = color, button = true });
			return Input.clicks.Exists(p => r.Contains(p));
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static bool lockCursor;
		internal static int[] pending;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			pending = new[] { width, height };
		}
	}

	public enum KeyCode { G = 103 }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), nextPressed = new HashSet<KeyCode>();
		static readonly HashSet<string> held = new HashSet<string>();
		internal static List<Vector2> clicks = new List<Vector2>();
		static List<Vector2> nextClicks = new List<Vector2>();

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }

		/// <summary>Host side: the key goes down in the next frame.</summary>
		public static void PressKey(KeyCode key) { nextPressed.Add(key); }

		/// <summary>Host side: holds or lets go of a virtual button such as "Fire1".</summary>
		public static void SetButton(string buttonName, bool down)
		{
			if (down) held.Add(buttonName); else held.Remove(buttonName);
		}

		/// <summary>Host side: a click at GUI coordinates (top left origin) in the next frame.</summary>
		public static void Click(float x, float y) { nextClicks.Add(new Vector2(x, y)); }

		internal static void BeginFrame()
		{
			pressed.Clear();
			pressed.UnionWith(nextPressed);
			nextPressed.Clear();
			clicks = nextClicks;
			nextClicks = new List<Vector2>();
		}

		internal static void Reset()
		{
			BeginFrame();
			BeginFrame();
			held.Clear();
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}
}
