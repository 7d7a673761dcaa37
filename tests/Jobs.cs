/*
 * Plays the example's scenes through scripted commands and checks the results. The checks read
 * scene names, saved preferences, UI label text, Animator bool parameters, positions and the lines
 * recorded in Engine.Said. Play supplies the shared steps. Menu clears saved preferences, starts
 * the game and empties Said. Tutorial adds loading the Tutorial level, so every test starts from
 * one of two known states. Engine, Game and PlayerPrefs are reached through static members, which
 * is why test parallelization is disabled for the assembly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes on the stand-in's frame loop, as a player would.</summary>
public abstract class Play
{
	/// <summary>
	/// The player is looked up by name on each read, so after a reload this gives the new scene's
	/// object; with no active Player it is null and At throws.
	/// </summary>
	protected static GameObject Player { get { return GameObject.Find("Player"); } }
	protected static Vector3 At { get { return Player.transform.position; } }

	/// <summary>A new start in the Menu, nothing saved.</summary>
	protected static void Menu()
	{
		PlayerPrefs.DeleteAll();
		Game.Start();
		Engine.Said.Clear();
	}

	/// <summary>The Tutorial, opened without the level camera's intro.</summary>
	protected static void Tutorial()
	{
		Menu();
		// This is set after Menu, whose DeleteAll would erase it, and before the load.
		PlayerPrefs.SetInt("CameraLevelON", 0);
		Application.LoadLevel("Tutorial");
		Game.Run(0.1f);
	}

	protected static void Do(params string[] commands) { foreach (string c in commands) Game.Do(c); }
	/// <summary>
	/// Counts exact matches, so a line said twice gives 2; the tests use this to check that a sound
	/// played exactly once.
	/// </summary>
	protected static int Said(string line) { return Engine.Said.Count(s => s == line); }
	/// <summary>
	/// GameObject.Find skips inactive objects, so Label and Bool throw on a hidden or missing
	/// object rather than returning a default.
	/// </summary>
	protected static string Label(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	protected static bool Bool(string name, string param) { return GameObject.Find(name).GetComponent<Animator>().GetBool(param); }
	/// <summary>
	/// Gives null once no active object carries a T, which the tests use to check that something
	/// was destroyed.
	/// </summary>
	protected static T One<T>() where T : Component { return Object.FindObjectsOfType<T>().FirstOrDefault(); }

	protected static void Near(float x, float y, float z, Vector3 v)
	{
		// The tolerance is 0.02 units of straight-line distance, and the failure message shows the
		// actual vector.
		Assert.True(Vector3.Distance(new Vector3(x, y, z), v) < 0.02f, "at " + v);
	}
}

public class Jobs : Play
{
	[Fact]
	public void MainMenuDialogsNewGameResumeAndQuit()
	{
		Menu();
		Do("click NewGame");
		Assert.False(Bool("NewGameDialog", "ishiddendlgnewgame"));
		Assert.True(Bool("StartButton", "isHiddenStart"));
		Do("click No", "click OpenSettings", "click CloseCredits", "click ToggleMenu");
		Assert.True(Bool("NewGameDialog", "ishiddendlgnewgame"));
		Assert.True(Bool("SettingsDialog", "ishiddendlgsettings") == false && Bool("CreditsDialog", "ishiddendlgcredtis"));
		Assert.True(Bool("SlidingMenu", "ishiddenslidingmenu") && Bool("Gear", "rotategear"));
		Do("click NewGame", "click Yes");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		// A saved CurrentLevel of n maps to Level(n-2): Tutorial is 2 and Level1 is 3, so the 5
		// written below resumes into Level3.
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		PlayerPrefs.SetInt("CurrentLevel", 5);
		Do("esc", "click ResumeGame");
		Assert.Equal("Level3", Application.loadedLevelName);
		Do("esc", "esc");
		Assert.Equal(1, Said("Application.Quit"));
	}

	[Fact]
	public void SoundSettingsAreSavedAndApplied()
	{
		Menu();
		Do("slider 0.4", "toggle");
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("Volumen"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
		Assert.True(music.mute && music.volume == 0.4f);
		SoundMusic.boolsoundpoint = true;
		Game.Run(0.1f);
		Assert.Equal(0, Said("sound: point"));
	}

	[Fact]
	public void WalkOneTileWithKeyOrSwipe()
	{
		Tutorial();
		Do("d");
		// One tile is 1.05 units and the player stands at height 1.1; d steps along +x and turns
		// the player to face 90 degrees.
		Near(1.05f, 1.1f, 0, At);
		Assert.Equal(90, Player.transform.rotation.eulerAngles.y, 0);
		// A leftward swipe of 200 pixels undoes the step and brings the player back to x 0.
		Do("swipe 300 300 100 300");
		Near(0, 1.1f, 0, At);
	}

	[Fact]
	public void TurnTheViewAndZoom()
	{
		Tutorial();
		Do("right");
		Assert.Equal("East", CameraMove.CameraDirection);
		Do("wait 2", "d");
		// After the view turns East, the same d key steps along +z, so movement follows the camera
		// direction; the 2 s wait lets the turn finish first.
		Near(0, 1.1f, 1.05f, At);
		Do("twist 90");
		Assert.Equal("South", CameraMove.CameraDirection);
		Do("pinch 100");
		// The precision argument rounds to one decimal place, so the field of view must end near
		// 50.
		Assert.Equal(50, Camera.main.fieldOfView, 1);
	}

	[Fact]
	public void FallWhereNoTileIsAndReload()
	{
		Tutorial();
		Do("d", "w", "wait 0.6");
		// At 0.6 s the player is still level, at 1.1 s it is lower, and after 2 s more the fall
		// has sounded once and the reload has put the player back at the start.
		Assert.Equal(1.1f, At.y, 2);
		Do("wait 0.5");
		Assert.True(At.y < 1.1f);
		Do("wait 2");
		Assert.Equal(1, Said("sound: fall"));
		Near(0, 1.1f, 0, At);
	}

	[Fact]
	public void BananaSlidesOneTileFurther()
	{
		Tutorial();
		Do("d");
		Input.Press(KeyCode.D);
		bool chof = false;
		// Chof is sampled on each of the 25 frames because it may be set only briefly.
		for (int i = 0; i < 25; i++) { Game.Run(Game.FrameStep); chof |= Bool("Banana", "Chof"); }
		Do("wait 1");
		Assert.True(chof);
		// Two steps and one extra slide give 3 × 1.05 = 3.15 on x.
		Near(3.15f, 0, 0, At);
		Assert.Equal(1, Said("sound: banana"));
	}

	[Fact]
	public void RiverCarriesAndCornerTurns()
	{
		Tutorial();
		Do("s", "wait 1");
		Near(1.05f, 0, -2.1f, At);
		Assert.True(Said("sound: river") > 0);
		// A texture offset above 1 shows that the river texture has scrolled.
		Assert.True(GameObject.Find("River").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x > 1);
	}

	[Fact]
	public void PresentIsCollectedAndCounted()
	{
		Tutorial();
		Assert.Equal("0/2", Label("Score"));
		Do("w");
		Assert.Equal("1/2", Label("Score"));
		Assert.Single(Object.FindObjectsOfType<Present>());
		Assert.Equal(1, Said("sound: point"));
	}

	[Fact]
	public void ExitWithEveryPresentLoadsTheNextLevel()
	{
		Tutorial();
		// This path collects both presents before reaching the exit, as the next test's
		// counterpart in Rules shows it must.
		Do("w", "w", "d", "a", "s", "s", "s", "wait 1", "d");
		Assert.Equal("LOADING", Label("LoadLevelText"));
		Assert.True(One<LaunchRocket>().transform.position.y > 0.5f);
		Do("wait 2");
		// After 2 s the rocket is still leaving Tutorial, and Level1 is loaded only after a third
		// second.
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Do("wait 1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Do("q", "wait 3");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void ElevatorRidesUpAndBack()
	{
		Tutorial();
		Do("d", "d", "wait 1", "w", "wait 3");
		Near(3.15f, 16.1f, 1.05f, At);
		Assert.Equal(1, LevelVariables.LevelActual);
		Assert.True(Camera.main.transform.position.y > 20);
		Do("w", "s", "wait 3");
		Assert.Equal(0, LevelVariables.LevelActual);
		Assert.True(At.y < 2);
	}

	[Fact]
	public void EnemyKillsAndTheLevelReloads()
	{
		Tutorial();
		Do("a", "s", "s", "s");
		float start = Time.realtimeSinceStartup;
		while (!Bool("Player", "Die") && Time.realtimeSinceStartup < start + 6) Game.Run(Game.FrameStep);
		Assert.True(Bool("Player", "Die"));
		Do("wait 0.1");
		Assert.Equal(1, Said("sound: enemy"));
		Do("wait 1.5");
		Near(0, 1.1f, 0, At);
	}

	[Fact]
	public void BreakingCells()
	{
		Tutorial();
		Do("a", "a", "a");
		Assert.Null(One<BreakCell>());
		// A renderer named Color must turn pure red (r 1, g 0).
		Assert.Contains(Object.FindObjectsOfType<Renderer>(), r => r.name == "Color" && r.material.color.r == 1 && r.material.color.g == 0);
		Do("w", "wait 0.5");
		Assert.True(GameObject.Find("Piece").transform.position.y < 0);
		Do("wait 3.5");
		Assert.Null(One<BrokenCellFalls>());
		Assert.Equal(2, Said("sound: brokencell"));
	}

	[Fact]
	public void SwitchesTurnTheCellAndCloseTheHole()
	{
		Tutorial();
		Do("w", "w", "a", "a", "wait 4");
		// The 178 to 182 range allows float error around a half turn on z.
		Assert.InRange(One<TurnCellScript>().transform.rotation.eulerAngles.z, 178, 182);
		Do("d", "d", "w");
		Assert.True(One<HoleCell>().GetComponent<BoxCollider>().enabled);
		Assert.True(One<HoleCell>().GetComponent<Animator>().GetBool("EmptytoFull"));
		Assert.Equal(2, Said("sound: trigger"));
	}

	[Fact]
	public void LevelHud()
	{
		Tutorial();
		Assert.Equal("LEVEL 0", Label("LevelLabel"));
		Do("click StartMission", "wait 2");
		Assert.Null(GameObject.Find("LevelLabel"));
		Assert.Equal("57", Label("Timer"));
		Assert.Equal("50.00 FPS", Label("FPS"));
		Assert.Equal(Color.green, GameObject.Find("FPS").GetComponent<Text>().color);
	}

	[Fact]
	public void LevelIntroCameraHandsOver()
	{
		Menu();
		Do("click Yes");
		// Menu cleared CameraLevelON, so this start runs the intro, and the intro camera is the
		// main one.
		Assert.Same(One<CameraLevelChange>().GetComponent<Camera>(), Camera.main);
		Do("d", "wait 9");
		// The d pressed during the intro leaves the player at the start.
		Near(0, 1.1f, 0, At);
		Assert.NotNull(Camera.main.GetComponent<CameraMove>());
		Assert.Null(One<CameraLevelChange>());
	}

	[Fact]
	public void InGameMenu()
	{
		Tutorial();
		Do("click Next");
		Assert.True(Bool("Story", "Next") && Bool("Mission", "Start"));
		Do("click StartMission");
		Assert.False(Bool("Mission", "Start"));
		Assert.NotNull(GameObject.Find("TutorialPanel"));
		Do("d", "click Restart");
		Near(0, 1.1f, 0, At);
		Do("click GobackMenu");
		Assert.Equal("Menu", Application.loadedLevelName);
		Application.LoadLevel(3);
		Game.Run(0.1f);
		Do("esc");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void EndScreen()
	{
		Menu();
		// Each command runs on a freshly loaded End scene; only Twitit stays on End, and it
		// records one OpenURL line.
		foreach (string command in new[] { "click ReStart", "esc", "click Twitit" })
		{
			Application.LoadLevel("End");
			Do("wait 0.1", command);
			Assert.Equal(command == "click Twitit" ? "End" : "Menu", Application.loadedLevelName);
		}
		Assert.Equal(1, Said("OpenURL: http://twitter.com/intent/tweet?text=I%27ve+just+passed+Monster+Puzzle+Lite%2C+I+bet+you+can+not+beat+this%2C+Try+it+for+FREE!+https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.BelvaRen.PMP&lang=en"));
		Do("click Exit");
		Assert.Equal(1, Said("Application.Quit"));
	}

	[Fact]
	public void OneMusicObjectAcrossScenes()
	{
		Menu();
		SoundMusic music = One<SoundMusic>();
		Do("click Yes", "q", "wait 3");
		Assert.Equal("Level1", Application.loadedLevelName);
		// The same SoundMusic instance survives two loads, and it is the only one.
		Assert.Same(music, Assert.Single(Object.FindObjectsOfType<SoundMusic>()));
	}
}
