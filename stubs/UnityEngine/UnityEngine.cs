// A stand-in for the Unity engine, written from what the game's scripts call; it is not the
// engine's code. It holds only those members, doing the work that the scripts rely on. Art is a
// blank placeholder; the host side, which the player drives, is in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		// A vector too short to have a direction normalizes to zero.
		public Vector3 normalized
		{
			get { var m = MathF.Sqrt(x * x + y * y + z * z); return m > 1e-5f ? this * (1 / m) : zero; }
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	// Translation and scale only: the scripts rotate nothing.
	public struct Matrix4x4
	{
		internal Vector3 position, scale;
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
	}

	public static class Mathf
	{
		public static float InverseLerp (float a, float b, float value) => a == b ? 0 : Math.Clamp((value - a) / (b - a), 0, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public bool Contains (Vector3 p) => Math.Abs(p.x - center.x) <= size.x / 2 && Math.Abs(p.y - center.y) <= size.y / 2 && Math.Abs(p.z - center.z) <= size.z / 2;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public readonly Type type;
		public RequireComponentAttribute (Type type) { this.type = type; }
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		// A new object is live in the loaded scene.
		public GameObject (string name) { this.name = name; Engine.objects.Add(this); }

		public Collider collider => GetComponent(typeof(Collider)) as Collider;
		public Component GetComponent (Type type) => components.Find(type.IsInstanceOfType);
		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));

		// What [RequireComponent] names comes first; the new component then gets its Awake.
		Component AddComponent (Type type)
		{
			foreach(RequireComponentAttribute r in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
				if(GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Send(c, "Awake");
			return c;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Component GetComponent (Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component {}

	public class Transform
	{
		public Vector3 position;
		Vector3 angles;
		// Each angle is reported in 0 to 360, whatever it was set to.
		public Vector3 eulerAngles
		{
			get => angles;
			set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}
		static float Wrap (float a) => (a % 360 + 360) % 360;
	}

	public class Collider : Component
	{
		public Bounds bounds;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Mesh
	{
		public Vector3[] vertices = {}, normals = {};
		public Vector4[] tangents = {};
		public int[] triangles = {};
		public Color[] colors = {};
		public Vector2[] uv = {};

		public void Clear ()
		{
			vertices = normals = new Vector3[0];
			tangents = new Vector4[0];
			triangles = new int[0];
			colors = new Color[0];
			uv = new Vector2[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Component {}

	// A blank placeholder: a name and no pixels.
	public class Texture2D
	{
		public string name;
	}

	public class GUIStyle {}

	public static class GUI
	{
		public delegate void WindowFunction (int id);

		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		static Vector2 window;		// The origin of the window being drawn, in GUI units

		public static void DrawTexture (Rect position, Texture2D image) => Draw("texture", image, position);

		// True when this frame's click lies inside the button as drawn on screen.
		public static bool Button (Rect position, Texture2D image, GUIStyle style)
		{
			var r = Draw("button", image, position);
			return Engine.click is Vector2 c && c.x >= r.x && c.x < r.x + r.width && c.y >= r.y && c.y < r.y + r.height;
		}

		// The window's function draws at once, relative to the window.
		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			window = new Vector2(clientRect.x, clientRect.y);
			func(id);
			window = new Vector2(0, 0);
			return clientRect;
		}

		static Rect Draw (string kind, Texture2D image, Rect p)
		{
			var r = new Rect((p.x + window.x) * matrix.scale.x + matrix.position.x, (p.y + window.y) * matrix.scale.y + matrix.position.y,
				p.width * matrix.scale.x, p.height * matrix.scale.y);
			Engine.drawn.Add((kind, image?.name, r));
			return r;
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Engine.key == key;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt (string key) => prefs.GetValueOrDefault(key);
		public static void SetInt (string key, int value) => prefs[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel (string name) => Engine.asked = name;
		public static void LoadLevel (int index) => LoadLevel(Engine.levels[index]);
		public static void LoadLevelAsync (string name) => LoadLevel(name);
	}
}
