// The host's part, as the Unity engine would do it: the build list, each scene built in code when
// it is loaded, the frame loop and the typed commands. It runs on the stand-in in stubs/UnityEngine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Start must run first: it installs Build as the scene builder and queues the Menu scene, and Do,
/// Run and Look then work on whichever scene is loaded at the time.
/// </summary>
public static class Game
{
	/// <summary>
	/// Game seconds per frame, so one second is 50 frames and the half second after each command is
	/// 25.
	/// </summary>
	public const float FrameStep = 0.02f;
	/// <summary>
	/// Tile is the distance between cell centres on x and z; Height is how far above a cell the
	/// player, presents and path points are placed.
	/// </summary>
	public const float Tile = 1.05f, Height = 1.1f;

	/// <summary>
	/// The layout of Story, Tutorial and every level, top row furthest (+z), S the start at the
	/// centre. C cell, S start cell, P cell with a present, B banana, R river, K river corner
	/// (flows +x), E exit rocket, L elevator to level 1 and u a level-1 cell, N cell on the enemy's
	/// path, X BreakCell, F BrokenCellFalls, t trigger that turns the U cell, h trigger that closes
	/// the O hole.
	/// </summary>
	public static readonly string[] Layout = {
		"..Oh...",
		"CtUCP.u",
		"C..P..L",
		"FXCSCBC",
		"..CR...",
		"..CKCE.",
		"NNN....",
	};

	/// <summary>
	/// Game time at which the current scene was built; Run measures the 9 s intro from it.
	/// </summary>
	static float sceneStart;

	public static void Start()
	{
		// The build list comes out as Menu 0, Story 1, Tutorial 2, Level1 to Level50 at 3 to 52,
		// and End at 53.
		List<string> levels = new List<string> { "Menu", "Story", "Tutorial" };
		for (int i = 1; i <= 50; i++) levels.Add("Level" + i);
		levels.Add("End");
		Application.levels = levels.ToArray();
		Application.build = Build;
		Application.quit = false;
		// LoadLevel only queues the scene, so Engine.Load builds Menu at once, before any frame,
		// and the single frame after it lets Awake and Start run before the first Look.
		Application.LoadLevel(0);
		Engine.Load();
		Run(FrameStep);
	}

	/// <summary>Runs frames for that much game time; the level camera's intro ends after 9 s.</summary>
	public static void Run(float seconds)
	{
		// The frame count is seconds / 0.02 rounded, so "wait 1.3" runs 65 frames and "wait 0.01"
		// rounds 0.5 down to none; a quit during the loop stops it early.
		for (int i = 0; i < Math.Round(seconds / FrameStep) && !Application.quit; i++)
		{
			Engine.Frame(FrameStep);
			CameraLevelChange intro = Object.FindObjectsOfType<CameraLevelChange>().FirstOrDefault();
			// Once 9 s have passed, ChangeCamera is sent on every frame for as long as a
			// CameraLevelChange is found.
			if (intro != null && Time.realtimeSinceStartup - sceneStart >= 9f) intro.gameObject.SendMessage("ChangeCamera");
		}
	}

	/// <summary>
	/// Matching is case-sensitive, so only these lowercase words are recognised as keys.
	/// </summary>
	static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode> {
		{ "w", KeyCode.W }, { "a", KeyCode.A }, { "s", KeyCode.S }, { "d", KeyCode.D }, { "q", KeyCode.Q }, { "esc", KeyCode.Escape },
		{ "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow } };

	/// <summary>One typed command, then frames until about half a second has passed (or the wait).</summary>
	public static void Do(string line)
	{
		// Empty entries are dropped, so extra spaces are harmless and a blank line returns without
		// running any frame.
		string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		// A word that does not parse becomes 0; wait, slider, swipe, twist and pinch read n by
		// index, so they need their numbers.
		float[] n = p.Skip(1).Select(v => { float f; float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f); return f; }).ToArray();
		// MenuControl exists only in the Menu scene; anywhere else, slider and toggle fall through
		// to "unknown command".
		MenuControl menu = Object.FindObjectsOfType<MenuControl>().FirstOrDefault();
		// The key counts as pressed only in the next frame, because Engine.Frame clears input at
		// the end of each frame.
		if (Keys.ContainsKey(p[0])) Input.Press(Keys[p[0]]);
		else if (p[0] == "wait") { Run(n[0]); return; }
		else if (p[0] == "click") Click(p[1]);
		else if (p[0] == "slider" && menu != null) { menu.ControlVolumen.value = n[0]; menu.Volume(); }
		else if (p[0] == "toggle" && menu != null) { menu.SoundButton.isOn = !menu.SoundButton.isOn; menu.Mute(); }
		else if (p[0] == "swipe") Gesture(k => new[] { new Vector2(n[0], n[1]) + (new Vector2(n[2], n[3]) - new Vector2(n[0], n[1])) * Math.Min(k, 1) });
		else if (p[0] == "twist") Gesture(k => Fingers(100, n[0] * k));
		else if (p[0] == "pinch") Gesture(k => Fingers(Math.Max(10, 100 + n[0] * k / 2), 0));
		else Console.WriteLine("unknown command: " + line);
		// Every command except wait then runs 25 frames, including an unknown command.
		Run(0.5f);
	}

	/// <summary>A UI button: calls that public method on the scene's UI script, as Unity's Button does.</summary>
	static void Click(string method)
	{
		// The menu, in-game and end UI scripts are tried in that order, and the first one found
		// receives the call.
		MonoBehaviour ui = (MonoBehaviour)Object.FindObjectsOfType<UIManagerScript>().FirstOrDefault()
			?? (MonoBehaviour)Object.FindObjectsOfType<UIManagerInGame>().FirstOrDefault() ?? Object.FindObjectsOfType<UIManager_End>().FirstOrDefault();
		// GetMethod with just a name sees only public methods, and Invoke passes no arguments, so
		// the button's method must take none.
		System.Reflection.MethodInfo m = ui == null ? null : ui.GetType().GetMethod(method);
		if (m == null) Console.WriteLine("no button " + method);
		else m.Invoke(ui, null);
	}

	// Two fingers around the screen point (400, 300), turned by the angle in degrees.
	static Vector2[] Fingers(float radius, float degrees)
	{
		double a = degrees * Math.PI / 180;
		// For example, radius 100 at 90 degrees gives r = (0, 100), which puts the fingers at
		// (400, 200) and (400, 400); their distance is always twice the radius.
		Vector2 r = new Vector2((float)Math.Cos(a) * radius, (float)Math.Sin(a) * radius), c = new Vector2(400, 300);
		return new[] { c - r, c + r };
	}

	// Touches over six frames, at the positions the step k (0, 0.2 .. 1) gives; the last frame ends them.
	static void Gesture(Func<float, Vector2[]> at)
	{
		// Starting last at the step-0 positions makes the first frame's deltaPosition zero.
		Vector2[] last = at(0);
		for (int i = 0; i <= 5; i++)
		{
			Vector2[] now = at(i / 5f);
			// Only a one-finger swipe gets Ended on the last step; two-finger gestures stay Moved,
			// and their touches simply disappear when the next frame clears them.
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == 5 && now.Length == 1 ? TouchPhase.Ended : TouchPhase.Moved;
			// deltaPosition is each finger's move since the previous step, matched by finger
			// index.
			Input.SetTouches(now.Select((v, f) => new Touch { position = v, deltaPosition = v - last[f], phase = phase }).ToArray());
			last = now;
			// One frame per step gives six frames in all, before Do's half second.
			Run(FrameStep);
		}
	}

	/// <summary>What the player sees: scene, player, camera, texts, animator bools, music and PlayerPrefs.</summary>
	public static SortedDictionary<string, string> Look()
	{
		// Sorted, so Changes prints keys in alphabetical order.
		SortedDictionary<string, string> s = new SortedDictionary<string, string>();
		s["scene"] = Application.loadedLevelName;
		GameObject player = GameObject.Find("Player");
		// The facing is the yaw rounded to whole degrees.
		if (player) s["player"] = player.transform.position + " facing " + Math.Round(player.transform.rotation.eulerAngles.y);
		// CameraDirection is static, so it is only reported while a CameraMove exists in the
		// scene.
		if (Object.FindObjectsOfType<CameraMove>().Length > 0) s["camera"] = CameraMove.CameraDirection;
		if (GameObject.Find("TutorialPanel")) s["tutorial"] = "shown";
		if (Camera.main) s["zoom"] = Camera.main.fieldOfView.ToString("F1");
		foreach (Text t in Object.FindObjectsOfType<Text>())
			s["text " + t.name] = t.text + (t.color.ToString() == Color.white.ToString() ? "" : " " + t.color);
		foreach (Animator a in Object.FindObjectsOfType<Animator>())
			if (a.bools.Count > 0) s["animator " + a.name] = string.Join(" ", a.bools.Select(b => b.Key + "=" + b.Value));
		foreach (AudioSource m in Object.FindObjectsOfType<AudioSource>())
			s["music"] = "volume " + m.volume + (m.mute ? " muted" : "");
		// Keys that are not set read as 0.
		foreach (string key in new[] { "CurrentLevel", "Mute", "CameraLevelON" }) s["PlayerPrefs " + key] = PlayerPrefs.GetInt(key).ToString();
		s["PlayerPrefs Volumen"] = PlayerPrefs.GetFloat("Volumen").ToString(CultureInfo.InvariantCulture);
		return s;
	}

	/// <summary>Prints what changed between two looks.</summary>
	public static void Changes(SortedDictionary<string, string> before, SortedDictionary<string, string> after)
	{
		// Added or changed keys print their new value and removed keys print "(gone)"; Program
		// passes an empty "before" first, so everything prints once.
		foreach (var p in after)
			if (!before.ContainsKey(p.Key) || before[p.Key] != p.Value) Console.WriteLine("  " + p.Key + ": " + p.Value);
		foreach (var p in before)
			if (!after.ContainsKey(p.Key)) Console.WriteLine("  " + p.Key + ": (gone)");
	}

	/// <summary>
	/// Called by Engine.Load with the scene name; Story, Tutorial and every level get the same
	/// Level() layout.
	/// </summary>
	static void Build(string scene)
	{
		sceneStart = Time.realtimeSinceStartup;
		if (scene == "Menu") Menu();
		else if (scene == "End") new GameObject("UI").AddComponent<UIManager_End>();
		else Level();
		// Level() makes its own cameras and music, so only Menu and End get the fixed camera and
		// music here.
		if (scene != "Menu" && scene != "End") return;
		MainCamera(new Vector3(0, 1, -10));
		Music();
	}

	static Animator Anim(string name) { return new GameObject(name).AddComponent<Animator>(); }

	/// <summary>
	/// The Text is added before T, so T's object already has one; ScoreScript's label below depends
	/// on this.
	/// </summary>
	static T Hud<T>(string name, string text = "") where T : MonoBehaviour, new()
	{
		GameObject g = new GameObject(name);
		g.AddComponent<Text>().text = text;
		return g.AddComponent<T>();
	}

	static Camera MainCamera(Vector3 at)
	{
		GameObject g = new GameObject("Main Camera");
		g.tag = "MainCamera";
		g.transform.position = at;
		return g.AddComponent<Camera>();
	}

	static void Music()
	{
		GameObject g = new GameObject("Music");
		AudioSource source = g.AddComponent<AudioSource>();
		g.AddComponent<MyUnitySingleton>();
		SoundMusic s = g.AddComponent<SoundMusic>();
		s.Music = source;
		// The clips are only named objects that carry no sound.
		Func<string, AudioClip> clip = name => new AudioClip { name = name };
		s.FXbanana = clip("banana"); s.FXfall = clip("fall"); s.FXriver = clip("river"); s.FXpoint = clip("point");
		s.FXenemy = clip("enemy"); s.FXbrokencell = clip("brokencell"); s.FXPassLevel = clip("passlevel"); s.FXTrigger = clip("trigger");
	}

	static void Menu()
	{
		UIManagerScript ui = new GameObject("UI").AddComponent<UIManagerScript>();
		ui.startButton = Anim("StartButton"); ui.ResumeButton = Anim("ResumeButton"); ui.dialog = Anim("SettingsDialog");
		ui.contentPanel = Anim("SlidingMenu"); ui.gearImage = Anim("Gear"); ui.dialog_credits = Anim("CreditsDialog");
		ui.dialog_newgame = Anim("NewGameDialog");
		MenuControl menu = new GameObject("MenuControl").AddComponent<MenuControl>();
		menu.ControlVolumen = new GameObject("VolumeSlider").AddComponent<Slider>();
		menu.SoundButton = new GameObject("MuteToggle").AddComponent<Toggle>();
		new GameObject("InitializeCameraLvel").AddComponent<InitializeCameraLvel>();
	}

	/// <summary>
	/// The box is centred on the position, and size gives full extents, not half.
	/// </summary>
	static GameObject Thing(string name, string tag, Vector3 at, Vector3 size)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = at;
		g.AddComponent<BoxCollider>().size = size;
		return g;
	}

	/// <summary>
	/// The 1 x 3 x 1 box spans y -1.5 to 1.5, so it contains a player standing Height (1.1) above
	/// the cell.
	/// </summary>
	static GameObject Cell(string tag, Vector3 at) { return Thing(tag, tag, at, new Vector3(1, 3, 1)); }

	/// <summary>
	/// The position is set before the parent, so the child starts exactly at the parent's position.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.position = parent.transform.position;
		g.transform.parent = parent.transform;
		g.AddComponent<Renderer>();
		return g;
	}

	static void Level()
	{
		Camera cam = MainCamera(new Vector3(0, 10, -9));
		// The 0.02 box overlaps only those boxes that contain the player's centre.
		GameObject player = Thing("Player", "Player", Vector3.zero, new Vector3(0.02f, 0.02f, 0.02f));
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.walkspeed = 3; control.turnspeed = 10; control.MainCamera = cam;
		player.AddComponent<Animator>();
		// Kinematic, so Physics does not drop the player, but it still counts as a rigidbody for
		// trigger pairs.
		player.AddComponent<Rigidbody>().isKinematic = true;
		CameraMove move = cam.gameObject.AddComponent<CameraMove>();
		move.speed = 2; move.Player = player.transform;
		move.target = new[] { new GameObject("Target0").transform, new GameObject("Target1").transform };
		// Target1 at y 15 is the height of the level-1 'u' cells.
		move.target[1].position = new Vector3(0, 15, 0);
		// The box and kinematic body let the camera overlap the CameraLimit pillars.
		cam.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		cam.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		// The intro camera, tagged like the main one; Run sends it ChangeCamera after 9 s.
		GameObject intro = new GameObject("Level Camera") { tag = "MainCamera" };
		intro.AddComponent<Camera>();
		intro.AddComponent<CameraLevelChange>().MainCamera = cam;

		// Built objects grouped by layout character in row order; the code after the loop needs t,
		// U, h, O and N to be present.
		Dictionary<char, List<GameObject>> tiles = new Dictionary<char, List<GameObject>>();
		for (int row = 0; row < Layout.Length; row++)
			for (int col = 0; col < Layout[row].Length; col++)
			{
				char c = Layout[row][col];
				// For example, 'S' at row 3, col 3 lands at (0, 0, 0), and row 6, col 0 lands at
				// (-3.15, 0, -3.15).
				Vector3 at = new Vector3((col - 3) * Tile, 0, (3 - row) * Tile), above = at + new Vector3(0, Height, 0);
				GameObject g = null;
				// t, h and N squares also get a plain Cell, but g is then replaced below, so tiles
				// holds their trigger or point and not the cell.
				if ("CSPthN".IndexOf(c) >= 0) g = Cell("Cell", at);
				if (c == 'S') player.transform.position = above;
				if (c == 'P') { GameObject gift = Thing("Present", "Pickup", above, new Vector3(0.5f, 0.5f, 0.5f)); gift.AddComponent<Present>(); gift.AddComponent<Renderer>(); }
				if (c == 't' || c == 'h') { g = Thing(c == 't' ? "TurnTrigger" : "HoleTrigger", "Untagged", at, new Vector3(0.6f, 3, 0.6f)); g.AddComponent<Animator>(); }
				// The N points, taken left to right, become the enemy's path.
				if (c == 'N') g = new GameObject("Point") { transform = { position = above } };
				// Level-1 cells sit 15 up and are not recorded in tiles.
				if (c == 'u') Cell("Cell", at + new Vector3(0, 15, 0));
				if (c == 'U') (g = Cell("Cell", at)).AddComponent<TurnCellScript>();
				if (c == 'B') { g = Cell("Banana", at); g.AddComponent<Banana>(); g.AddComponent<Animator>(); }
				if (c == 'R' || c == 'K') { g = Cell(c == 'R' ? "River" : "RiverCorner", at); g.AddComponent<Renderer>(); g.AddComponent<WaterFlow>(); }
				// A corner carries both WaterFlow and RiverCorner.
				if (c == 'K') g.AddComponent<RiverCorner>().FlowX = Tile;
				if (c == 'E') Cell("Exit", at).AddComponent<LaunchRocket>();
				if (c == 'L')
				{
					Elevator lift = Cell("Elevator", at).AddComponent<Elevator>();
					lift.gameObject.AddComponent<Animator>();
					lift.levelfrom = 0; lift.levelto = 1; lift.speed = 5; lift.MovesCounter = 2;
				}
				if (c == 'X')
				{
					BreakCell cell = Cell("Cell", at).AddComponent<BreakCell>();
					Child(cell.gameObject, "Color").renderer.material.color = Color.red;
					Child(cell.gameObject, "Blanco").renderer.material.mainTexture = new Texture { name = "tiles" };
					// The prefab: kept out of sight, as an asset is kept out of the scene.
					cell.remains = new GameObject("Remains") { transform = { position = new Vector3(0, -100, 0) } };
					Child(Child(cell.remains, "Shards"), "Color");
					Child(cell.remains, "Blanco");
				}
				if (c == 'F')
				{
					g = Cell("Cell", at);
					g.AddComponent<BrokenCellFalls>();
					foreach (string piece in new[] { "Blanco", "Piece" })
					{
						GameObject p = Child(g, piece);
						// With gravity off and the collider disabled, Physics neither moves nor
						// tests these pieces.
						p.AddComponent<Rigidbody>().useGravity = false;
						p.AddComponent<BoxCollider>().enabled = false;
					}
					Child(g, "Collide").AddComponent<SphereCollider>();
				}
				if (c == 'O')
				{
					g = Cell("Cell", at);
					// A disabled collider is skipped by the overlap test.
					g.GetComponent<BoxCollider>().enabled = false;
					g.AddComponent<HoleCell>();
					g.AddComponent<Animator>();
				}
				if (g != null) { if (!tiles.ContainsKey(c)) tiles[c] = new List<GameObject>(); tiles[c].Add(g); }
			}
		tiles['t'][0].AddComponent<TrigerTurnCell>().TurnCell = tiles['U'][0];
		tiles['h'][0].AddComponent<TriggerCloseHole>().HoleCell = tiles['O'].ToArray();
		// The enemy starts on the first path point.
		GameObject enemy = Thing("Enemy", "Enemy", tiles['N'][0].transform.position, new Vector3(0.5f, 0.5f, 0.5f));
		PathFinding walk = enemy.AddComponent<PathFinding>();
		walk.walkspeed = 1; walk.Precision = 0.05f; walk.target = tiles['N'].ToArray();
		// A 40 x 40 slab 5 below the cells.
		Thing("Bottom", "Bottom", new Vector3(0, -5, 0), new Vector3(40, 1, 40));
		// Four pillars at distance 9 on each side, at the height of the level-1 cells.
		foreach (Vector3 stop in new[] { new Vector3(0, 15, -9), new Vector3(9, 15, 0), new Vector3(0, 15, 9), new Vector3(-9, 15, 0) })
			Thing("CameraLimit", "CameraLimit", stop, new Vector3(2, 40, 2));
		// InitialScore is the count of 'P' in Layout, 2 here.
		new GameObject("LevelVariables").AddComponent<LevelVariables>().InitialScore = Layout.Sum(r => r.Count(c => c == 'P'));

		ScoreScript score = Hud<ScoreScript>("Score");
		score.presentslabel = score.GetComponent<Text>();
		Hud<LevelLabel>("LevelLabel");
		Hud<LoadLevelText>("LoadLevelText").Hands = new GameObject("Hands").AddComponent<Image>();
		// The timer text starts at "60".
		Hud<TimerUpdate>("Timer", "60");
		Hud<FPS>("FPS");
		GameObject inputs = new GameObject("Inputs");
		MobileInputs touch = inputs.AddComponent<MobileInputs>();
		touch.sensitivetouch = 50; touch.perspectiveZoomSpeed = 0.1f; touch.orthoZoomSpeed = 0.01f; touch.MaxZoomIn = 30; touch.MaxZoomOut = 90;
		RotateClockwise twist = inputs.AddComponent<RotateClockwise>();
		twist.rotGestureWidth = 50; twist.rotAngleMinimum = 30;
		UIManagerInGame ui = new GameObject("UI").AddComponent<UIManagerInGame>();
		ui.Story = Anim("Story"); ui.Mission = Anim("Mission");
		ui.Tutorial = new GameObject("TutorialPanel");
		ui.Tutorial.SetActive(false);
		Music();
	}
}
