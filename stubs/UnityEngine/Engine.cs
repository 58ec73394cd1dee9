// The host side of the stand-in for the Unity engine: what the engine itself does and no script
// calls. The player drives it: it runs frames, delivers collisions, gives the input and reads
// what GUI drew and which scene a script asked for.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static string[] levels;								// The scene names by build index
		public static string asked;									// The scene a script asked to load, or null
		public static Vector2? click;								// This frame's mouse click, in screen pixels from the top left
		public static KeyCode? key;									// This frame's key
		public static List<(string kind, string texture, Rect rect)> drawn = new List<(string, string, Rect)>();
		internal static List<GameObject> objects = new List<GameObject>();

		// The old scene's objects are gone; the player then builds the new one.
		public static void Load (string name)
		{
			objects.Clear();
			asked = null;
			Application.loadedLevelName = name;
		}

		// Every script's Update, then LateUpdate, then OnGUI, in the order the objects were made.
		public static void Frame ()
		{
			drawn.Clear();
			foreach(var message in new[] { "Update", "LateUpdate", "OnGUI" })
				foreach(var go in objects.ToArray())
					foreach(var c in go.components.ToArray())
						Send(c, message);
			click = null;
			key = null;
		}

		public static void Collide (GameObject go, GameObject other)
		{
			foreach(var c in go.components.ToArray())
				Send(c, "OnCollisionEnter", new Collision { gameObject = other });
		}

		// Found by name, public or private, as the engine does.
		internal static void Send (Component c, string message, params object[] args) =>
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
	}
}
