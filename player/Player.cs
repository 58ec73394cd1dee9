// The start: does the engine's part for the game's scripts. It builds each scene in code as its
// scene file would have it, runs one frame a line of typed input and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	// Build settings: the scene names by build index.
	public static readonly string[] levels = new[] { "MainMenu" }
		.Concat(Enumerable.Range(1, 10).Select(n => "Level " + n)).Concat(new[] { "levelSelect", "credits" }).ToArray();

	static GameObject car;
	public static Skidmarks skidmarks;
	static int lastSkid, quads;

	static Player ()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 1280;
		Screen.height = 800;
		Engine.levels = levels;
	}

	public static void Main ()
	{
		Console.Write(Load(levels[0]));
		string line;
		while((line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	// One line of input is one frame; returns what it printed.
	public static string Run (string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var p = new float[3];
		bool Numbers (int count) => words.Length == count + 1 && words.Skip(1).Select((w, i) => float.TryParse(w, out p[i])).All(ok => ok);
		// While Time.timeScale is 0 physics is paused, so nothing moves the car or marks the ground.
		var moving = car != null && Time.timeScale != 0;
		switch(words.FirstOrDefault())
		{
			case "click" when Numbers(2):
				Engine.click = new Vector2(p[0], p[1]);
				break;
			case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
				Engine.key = key;
				break;
			case "drive" when Numbers(3):
				if(!moving) break;
				car.transform.position = new Vector3(p[0], 0, p[1]);
				car.transform.eulerAngles = new Vector3(0, p[2], 0);
				break;
			case "hit" when words.Length == 2:
				if(moving) Engine.Collide(car, new GameObject(words[1]) { tag = words[1] });
				break;
			case "skid" when Numbers(3):
				if(moving) lastSkid = skidmarks.AddSkidMark(new Vector3(p[0], 0, p[1]), new Vector3(0, 1, 0), p[2], 0.3f, lastSkid);
				break;
			case "wait" when words.Length == 1:
				break;
			default:
				return "error: not an input: " + line + "\n";
		}
		return Frame();
	}

	static string Frame ()
	{
		Engine.Frame();
		var o = new StringBuilder($"{Application.loadedLevelName}, timeScale {Time.timeScale}\n");
		foreach(var d in Engine.drawn)
			o.Append($"  {d.kind} {d.texture} at {d.rect.x:0.##},{d.rect.y:0.##} size {d.rect.width:0.##}x{d.rect.height:0.##}\n");
		var q = skidmarks == null ? 0 : ((MeshFilter)skidmarks.GetComponent(typeof(MeshFilter))).mesh.triangles.Length / 6;
		if(q != quads)
			o.Append("  skid quads " + (quads = q) + "\n");
		if(Engine.asked != null)
			o.Append("load " + Engine.asked + "\n").Append(Load(Engine.asked));
		return o.ToString();
	}

	// The asked scene replaces the old one, and its first frame runs at once with no input.
	public static string Load (string name)
	{
		Engine.Load(name);
		car = null;
		skidmarks = null;
		lastSkid = -1;
		quads = 0;
		if(name == "MainMenu") Script<mainMenuScript>(new GameObject(name));
		else if(name == "levelSelect") Script<levelSelectScript>(new GameObject(name));
		else if(name == "credits") Script<creditsMenuScript>(new GameObject(name));
		else Level(Array.IndexOf(levels, name));
		return Frame();
	}

	static void Level (int n)
	{
		car = new GameObject("car");
		var hit = Script<hitSomething>(car);
		hit.sound = car.AddComponent<soundController>();
		var lot = new GameObject("parkingLot");
		lot.AddComponent<Collider>().bounds = new Bounds(new Vector3(0, 0, 10), new Vector3(4, 2, 6));
		var place = Script<parkingPlace>(new GameObject("parkingPlace"));
		place.parkingLot = lot;
		place.car = car;
		place.maxY = 10;
		place.minY2 = 350;
		place.maxY2 = 360;
		hit.nextLevelName = place.nextLevelName = n < 10 ? levels[n + 1] : "levelSelect";
		skidmarks = new GameObject("skidmarks").AddComponent<Skidmarks>();
	}

	// As the scene file would have it: every texture a blank placeholder named after its field,
	// every style a new one.
	static T Script<T> (GameObject go) where T : MonoBehaviour
	{
		var script = go.AddComponent<T>();
		foreach(var f in typeof(T).GetFields())
			if(f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D { name = f.Name });
			else if(f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle());
		return script;
	}
}
