// GALBENO's player, on the UnityEngine stand-in: it does the engine's part. It builds the two levels in
// code (what the scripts look up; the art as blank placeholders), runs the frames, and turns typed
// commands into the taps of the game's buttons.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// Each track mesh gets this many vertices, TrackStep apart along z, so one path covers 2000 ×
	/// 2 = 4000 units, and the second path is placed at that z.
	/// </summary>
	public const int TrackVertices = 2000;
	public const float TrackStep = 2f;

	/// <summary>
	/// PlayerPrefs are read once in Start and written back only after the loop ends, either when
	/// Application.Quit sets Engine.quit or when input runs out; each reply is the Status after the
	/// command.
	/// </summary>
	public static void Main()
	{
		Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GALBENO", "PlayerPrefs"), RuntimePlatform.Android);
		Console.WriteLine(Status());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Do(line));
		PlayerPrefs.Save();
	}

	// As the phone starts the game: the first level, then focus.
	public static void Start(string prefsFile, RuntimePlatform platform)
	{
		// Reset clears the previous scene, levels and time, so Start can be called again in one
		// process, as the tests do.
		Engine.Reset(prefsFile);
		Application.platform = platform;
		// Build order matters: LoadLevel(0) and Application.loadedLevel index this list, so Menu1
		// is level 0 and BT 2 is level 1.
		Engine.AddLevel("Menu1", Menu1);
		Engine.AddLevel("BT 2", BT2);
		// LoadLevel only records the index, and the level is built at the end of the next Frame,
		// so the focus broadcast reaches its objects only after that frame.
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Broadcast("OnApplicationFocus", true);
	}

	// One typed command; returns what the screen shows after it.
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(' ');
		float seconds;
		// wait runs round(seconds / 0.02) frames, e.g. wait 2.9 gives 145 frames. While timeScale
		// is 0 those frames pass without scaled time, FixedUpdate or collisions. A wait whose
		// number doesn't parse falls through to the script-method branch.
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			for (int n = (int)Math.Round(seconds / Engine.fixedDeltaTime); n > 0; n--)
				Engine.Frame();
		}
		else if (words[0] == "focus")
			Engine.Broadcast("OnApplicationFocus", words.Length == 1);
		else if (words[0] == "tap")
		{
			Transform hurdle = Hurdle();
			if (hurdle == null)
				return "no hurdle ahead to tap | " + Status();
			// Child 1 of a hurdle is Button Canvas, and its child 0 is the Button carrying
			// OnClick; the message goes in the frame's input slot, before Update.
			Engine.Frame(() => hurdle.GetChild(1).GetChild(0).gameObject.SendMessage("_ifClicked"));
		}
		else
		{
			GameObject canvas = GameObject.Find("Canvas");
			// A command must be a public instance method declared on the type of the canvas's
			// first MonoBehaviour (MenuUIManager in Menu1, UIManager in BT 2). Inherited methods
			// don't count, and an empty line finds no method.
			if (canvas.GetComponent<MonoBehaviour>().GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) == null)
				return "unknown command: " + line.Trim();
			Engine.Frame(() => canvas.SendMessage(words[0]));
		}
		return Status();
	}

	// The nearest hurdle still standing ahead of Trainer (1).
	public static Transform Hurdle()
	{
		// Hurdles is built only in BT 2, so in Menu1 this gives null.
		GameObject hurdles = GameObject.Find("Hurdles");
		if (hurdles == null)
			return null;
		Transform train = GameObject.Find("Trainer (1)").transform, nearest = null;
		// A hurdle counts when it is active, its collider is still enabled, and it lies strictly
		// ahead along the train's forward (dot product above 0); of those, the closest by straight
		// distance wins.
		foreach (Transform h in hurdles.transform)
			if (h.gameObject.activeSelf && h.GetComponent<BoxCollider>().enabled && Vector3.Dot(h.position - train.position, train.forward) > 0f
				&& (nearest == null || Vector3.Distance(h.position, train.position) < Vector3.Distance(nearest.position, train.position)))
				nearest = h;
		return nearest;
	}

	public static string Status()
	{
		GameObject canvas = GameObject.Find("Canvas");
		string panels = "";
		// Only direct children of Canvas are listed, in build order, e.g. "panels: GO Loading
		// TSI".
		foreach (Transform panel in canvas.transform)
			if (panel.gameObject.activeSelf)
				panels += " " + panel.name;
		string s = Application.loadedLevelName + " | panels:" + (panels == "" ? " none" : panels);
		GameObject sound = GameObject.Find("sound");
		// The sound object is built only in Menu1, so the menu reports icon and volume and returns
		// here; child 1 is Muted Icon.
		if (sound != null)
			return s + " | sound " + (sound.transform.GetChild(1).gameObject.activeSelf ? "muted" : "on") + ", volume " + AudioListener.volume;
		Transform train = GameObject.Find("Trainer (1)").transform;
		// Missing prefs read as 0. The lane follows the sign of the train's x, so the start at x =
		// -2 reads as left.
		s += string.Format(CultureInfo.InvariantCulture, " | speed {0} | Trainer (1) at {1}, {2} lane | coins {3} | hurdles {4}", PlayerPrefs.GetFloat("speed"),
			train.position, train.position.x < 0f ? "left" : "right", PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("hurdles"));
		UIManager ui = canvas.GetComponent<UIManager>();
		// The score and best are added only while the GO panel is shown.
		return ui._GO.activeSelf ? s + " | game over: score " + ui._score.text + ", best " + ui._best.text : s;
	}

	/// <summary>
	/// Makes a named child of parent, hidden when active is false.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static void Menu1()
	{
		// The menu's canvas carries MenuUIManager, whose public methods become the menu's
		// commands; its Loading panel starts hidden.
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<MenuUIManager>()._Loading = Child(canvas, "Loading", false);
		GameObject sound = new GameObject("sound");
		// The order fixes the indices that Status and the tests read: 0 is Sound Icon and 1 is
		// Muted Icon.
		Child(sound, "Sound Icon");
		Child(sound, "Muted Icon");
		new GameObject("EventController").AddComponent<EventController>();
	}

	static void BT2()
	{
		// The MainCamera tag lets Camera.main find it. The AudioSource is the music the tests
		// read, and child 0, Look Target, is the point hurdle buttons are checked to face.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Child(camera, "Look Target").transform.position = new Vector3(0f, 6f, -12f);

		GameObject canvas = new GameObject("Canvas");
		UIManager ui = canvas.AddComponent<UIManager>();
		// All four panels start hidden, so a fresh ride shows "panels: none".
		ui._GO = Child(canvas, "GO", false);
		ui._Paused = Child(canvas, "Paused", false);
		ui._Loading = Child(canvas, "Loading", false);
		ui._TSI = Child(canvas, "TSI", false);
		ui._score = Child(ui._GO, "Score").AddComponent<Text>();
		ui._best = Child(ui._GO, "Best").AddComponent<Text>();
		ui._coins = Child(ui._GO, "Coins").AddComponent<Text>();
		ui._hurdles = Child(ui._GO, "Hurdles").AddComponent<Text>();

		// Track meshes: vertices alternating between the rails, stepping along +z; the paths end to end.
		GameObject paths = new GameObject("Paths Info");
		paths.tag = "Paths Info";
		for (int p = 0; p < 2; p++)
		{
			GameObject path = Child(paths, "Path " + (p + 1)), track = Child(path, "Track");
			Mesh mesh = new Mesh();
			mesh.vertices = new Vector3[TrackVertices];
			for (int i = 0; i < TrackVertices; i++)
				mesh.vertices[i] = new Vector3(i % 2 == 0 ? 4f : -4f, 0f, i * TrackStep);
			track.AddComponent<MeshFilter>().mesh = mesh;
			FollowVertMid follow = path.AddComponent<FollowVertMid>();
			follow.trck = track.transform;
			// Path p starts at z = p × 4000, so Path 2 begins where Path 1 ends.
			follow._Set_Pos = new Vector3(0f, 0f, p * TrackVertices * TrackStep);
		}

		GameObject coins = new GameObject("Coins");
		// These are 30 hidden trigger coins without a Rigidbody, so Engine.Physics reports them
		// only against a box that has one, here Trainer (1).
		for (int i = 0; i < 30; i++)
		{
			GameObject coin = Child(coins, "Coin", false);
			coin.tag = "Coin";
			coin.AddComponent<BoxCollider>().isTrigger = true;
		}
		AudioClip coinSound = new AudioClip();
		coinSound.name = "coin";
		for (int n = 1; n <= 5; n++)
		{
			GameObject trainer = new GameObject("Trainer (" + n + ")");
			// Trainers stand 6 apart, one behind another in the left lane, at z 0, -6, -12, -18
			// and -24.
			trainer.transform.position = new Vector3(-2f, 0f, (1 - n) * 6f);
			PathFollower follower = trainer.AddComponent<PathFollower>();
			follower.enabled = false;
			follower.coins = coins.transform;
			follower.coin_sound = coinSound;
			// Only Trainer (1) gets the Train tag, a collider, the Rigidbody that lets Physics
			// report its overlaps, the 1.5 s trainAudio clip, and its Body (0) and hidden Blast
			// (1) children.
			if (n > 1)
				continue;
			trainer.tag = "Train";
			trainer.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 4f);
			trainer.AddComponent<Rigidbody>().useGravity = false;
			AnimationClip clip = new AnimationClip();
			clip.length = 1.5f;
			trainer.AddComponent<Animation>().AddClip(clip, "trainAudio");
			Child(trainer, "Body");
			Child(trainer, "Blast", false);
		}

		GameObject hurdles = new GameObject("Hurdles");
		hurdles.AddComponent<LookCam>();
		for (int i = 0; i < 2; i++)
		{
			// The two hurdles start hidden; their children, in order, are Wagon (0), Button Canvas
			// (1) holding the tappable Button, and Blast (2), hidden.
			GameObject hurdle = Child(hurdles, "Hurdle", false);
			hurdle.tag = "Boggy";
			hurdle.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
			Child(hurdle, "Wagon");
			Child(Child(hurdle, "Button Canvas"), "Button").AddComponent<OnClick>();
			Child(hurdle, "Blast", false);
		}

		// The scenery: a trigger across both lanes ahead of the train, and four sets of segments.
		GameObject generator = new GameObject("pathgenerator");
		// Placed at z = 30 and 12 wide, the trigger spans x -6 to 6 across both lanes; the train's
		// 2×2×4 box meets it while the train's z is within 2.5 of 30.
		generator.transform.position = new Vector3(0f, 0f, 30f);
		BoxCollider trigger = generator.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(12f, 10f, 1f);
		pathgenerator scenery = generator.AddComponent<pathgenerator>();
		foreach (string set in new[] { "desert", "snow", "hill", "sea" })
			for (int k = 0; k < 3; k++)
			{
				// For k = 0, 1, 2 the names run desert_1, desert_11 and desert_111, placed at z 0,
				// 54.651 and 109.302. Each name must match a public field of pathgenerator, which
				// receives the object by reflection.
				GameObject segment = new GameObject(set + "_1" + new string('1', k));
				segment.transform.position = new Vector3(0f, 0f, k * 54.651f);
				typeof(pathgenerator).GetField(segment.name).SetValue(scenery, segment);
			}

		new GameObject("EventController").AddComponent<EventController>();
	}
}
