/*
 * Each test drives the game only through Player, one input line per frame, and checks the frame
 * text it returns: drawn texture names, "load" lines and the timeScale. The skid tests also read
 * the skid mesh straight from Player.skidmarks. A "load" line means the asked scene has already
 * replaced the old one, so the next Run acts on the new scene.
 */
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the engine's state is static, as in Unity. Each
// test loads its scene through the player, and each level test uses levels of its own, since
// PlayerPrefs stay.
public class GameTests
{
	// Screen points inside the buttons at 1280x800.
	const string startGame = "click 1100 550", credits = "click 1100 750", levelOne = "click 150 90", levelThree = "click 500 90";
	const string restart = "click 590 400", nextOrSkip = "click 680 400";

	/// <summary>
	/// Player.Load clears skidmarks for menu scenes, so this works only after a level has loaded.
	/// </summary>
	static Mesh SkidMesh () => ((MeshFilter)Player.skidmarks.GetComponent(typeof(MeshFilter))).mesh;

	[Fact]
	public void MainMenuOpensLevelSelectAndCredits ()
	{
		Player.Load("MainMenu");
		Assert.Contains("load levelSelect", Player.Run(startGame));
		Player.Load("MainMenu");
		Assert.Contains("load credits", Player.Run(credits));
	}

	[Fact]
	public void EscapeLeavesCreditsForMainMenu ()
	{
		Player.Load("credits");
		Assert.Contains("load MainMenu", Player.Run("key Escape"));
	}

	[Fact]
	public void LevelSelectOpensLevelOneAndUnlockedLevelsByBuildIndex ()
	{
		Player.Load("levelSelect");
		Assert.Contains("load Level 1", Player.Run(levelOne));
		Player.Load("levelSelect");
		// With no "load " line, the level select stays the loaded scene, so the same click works
		// once the level is unlocked.
		Assert.DoesNotContain("load ", Player.Run(levelThree));
		PlayerPrefs.SetInt("Level 3", 1);
		Assert.Contains("load Level 3", Player.Run(levelThree));
	}

	[Fact]
	public void CarInTheLotAtEitherHeadingWindowParksAndPauses ()
	{
		// Point 0,10 is the lot's center, and headings 5 and 355 fall in the windows up to maxY 10
		// and from minY2 350 to maxY2 360.
		foreach(var heading in new[] { "5", "355" })
		{
			Player.Load("Level 1");
			Assert.Contains("wellDoneTexture", Player.Run("drive 0 10 " + heading));
			Assert.Contains("timeScale 0", Player.Run("wait"));
		}
	}

	[Fact]
	public void CarOutsideTheHeadingWindowsOrTheLotIsNotParked ()
	{
		Player.Load("Level 1");
		Assert.DoesNotContain("wellDone", Player.Run("drive 0 10 180"));
		// The lot is 4 wide around x 0, so x 10 lies outside it.
		Assert.DoesNotContain("wellDone", Player.Run("drive 10 10 5"));
	}

	[Fact]
	public void NextUnlocksAndLoadsTheNextLevelAndRestartReloads ()
	{
		Player.Load("Level 1");
		Player.Run("drive 0 10 5");
		Assert.Contains("load Level 2", Player.Run(nextOrSkip));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 2"));
		Player.Run("drive 0 10 5");
		Assert.Contains("load Level 2", Player.Run(restart));
		Assert.DoesNotContain("wellDone", Player.Run("wait"));
	}

	[Fact]
	public void HittingAnythingButTerrainOrWallFails ()
	{
		Player.Load("Level 5");
		// Only the tags terrain and wall are harmless; the hit object's name and tag are both the
		// word given.
		Assert.DoesNotContain("youFailed", Player.Run("hit terrain"));
		Assert.DoesNotContain("youFailed", Player.Run("hit wall"));
		Assert.Contains("youFailedTexture", Player.Run("hit tree"));
		Assert.DoesNotContain("youFailed", Player.Run("hit terrain"));
		Player.Run("hit tree");
		Assert.Contains("load Level 5", Player.Run(restart));
		Player.Run("hit tree");
		Assert.Contains("load Level 6", Player.Run(nextOrSkip));
		// Skipping loads the next level but leaves it locked.
		Assert.Equal(0, PlayerPrefs.GetInt("Level 6"));
	}

	[Fact]
	public void SkidMarksOfOneSkidBuildQuadsWithTheirIntensity ()
	{
		Player.Load("Level 1");
		Player.Run("skid 0 0 0.5");
		Player.Run("skid 0 1 0.5");
		// Player prints the quad count only when it changes; three sections of one skid make two
		// quads of four vertices and six indices each.
		Assert.Contains("skid quads 2", Player.Run("skid 0 2 1"));
		var mesh = SkidMesh();
		Assert.Equal(8, mesh.vertices.Length);
		Assert.Equal(12, mesh.triangles.Length);
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 1, 1 }, System.Array.ConvertAll(mesh.colors, c => c.a));
		// A negative intensity adds nothing and starts a new skid.
		Assert.Equal(-1, Player.skidmarks.AddSkidMark(Vector3.zero, new Vector3(0, 1, 0), -1, 0.3f, 2));
		Assert.Equal(3, Player.skidmarks.AddSkidMark(Vector3.zero, new Vector3(0, 1, 0), 1, 0.3f, -1));
	}

	[Fact]
	public void OldestSkidSectionsAreOverwrittenAndTheOlderHalfFades ()
	{
		Player.Load("Level 1");
		// AddComponent already ran Awake when the level was built, so it is called again after
		// maxMarks changes.
		Player.skidmarks.maxMarks = 4;
		Player.skidmarks.Awake();
		for(var z = 0; z < 6; z++)
			Player.Run("skid 0 " + z + " 1");
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 1, 1, 1, 1 }, System.Array.ConvertAll(SkidMesh().colors, c => c.a));
	}
}
