// The start: it does the engine's part for the game's scripts and no more. It builds the objects
// that the ship scene would hold, calls Start and then Update every frame, reads the player's
// moves from standard input and prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	private static readonly string[] _terminals =
	{
		"Flight Control Terminal", "Hydroponics Terminal", "Cage Terminal", "Cryocapsule Terminal", "Medical Terminal",
		"Biomass Capsule", "Machinery Terminal", "Engine Terminal", "Spaceship Terminal"
	};

	private static readonly string[] _tags =
	{
		"Mushrooms", "Plants", "People", "Drones", "Herbivores", "Herbivores2", "Carnivores", "Biomass"
	};

	/// <summary>
	/// Frames run since the game started, each Time.deltaTime long.
	/// </summary>
	public static int Frames;

	/// <summary>
	/// False once the "gameover" scene has been shown.
	/// </summary>
	public static bool Running;

	/// <summary>
	/// The object whose trigger the player stands in.
	/// </summary>
	private static GameObject _trigger;

	/// <summary>
	/// What was last printed of each on-screen text.
	/// </summary>
	private static readonly Dictionary<string, string> _onScreen = new Dictionary<string, string>();

	public static void Main()
	{
		Begin();
		string line;
		while (Running && (line = Console.ReadLine()) != null)
			Move(line);
	}

	/// <summary>
	/// Starts the game anew with the ship scene.
	/// </summary>
	public static void Begin()
	{
		Frames = 0;
		Running = true;
		Time.deltaTime = 1f / 30f;
		Input.KeyDown = Input.KeyUp = null;
		_onScreen.Clear();
		Application.LoadLevel("generationship");
		LoadLevel();
		PrintView();
	}

	/// <summary>
	/// One move of the player, followed by one second of frames, or as many as "wait" asks for.
	/// </summary>
	public static void Move(string line)
	{
		var words = line.Trim().Split(new[] { ' ' }, 2);
		float seconds = 1f;
		switch (words[0])
		{
		case "1": case "2": case "3": case "4":
			Input.KeyDown = KeyCode.Alpha1 + (words[0][0] - '1');
			break;
		case "space":
			Input.KeyDown = KeyCode.Space;
			break;
		case "go" when words.Length > 1:
			if (!Go(words[1]))
				return;
			break;
		case "wait" when words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
			break;
		case "status":
			GameObject.Find("AI").SendMessage("DisplayInfo");
			break;
		default:
			Console.WriteLine("Unknown move: {0}", line);
			return;
		}

		for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && Running; i++)
			Frame();
		PrintView();
	}

	private static bool Go(string name)
	{
		var player = GameObject.Find("Player");
		var target = GameObject.Find(name);
		if (player == null || target == null)
		{
			Console.WriteLine(player == null ? "The player can't move." : "Nothing here is called " + name + ".");
			return false;
		}

		var collider = player.GetComponent<Collider>();
		if (_trigger != null)
			_trigger.SendMessage("OnTriggerExit", collider);
		player.transform.position = target.transform.position;
		_trigger = target;
		target.SendMessage("OnTriggerEnter", collider);
		return true;
	}

	private static void Frame()
	{
		foreach (var obj in GameObject.Scene.ToArray())
			if (obj.activeSelf)
				obj.SendMessage("Update");
		Input.KeyUp = Input.KeyDown;
		Input.KeyDown = null;
		Frames++;

		if (Application.LevelToLoad != null)
			LoadLevel();
		if (!Running)
			return;

		Watch("Menu", TextOf("Choices"));
		Watch("Subtitles", TextOf("Subtitles"));
		Watch("Game over", TextOf("GameOverText"));
		float fill = GameObject.Find("ProgressBar").transform.localScale.x;
		Watch("Progress bar", TextOf("ProgressBar") + " [" + new string('#', (int)(fill * 10f)).PadRight(10) + "]");
	}

	private static void LoadLevel()
	{
		string scene = Application.LevelToLoad;
		Application.LevelToLoad = null;
		_trigger = null;
		if (scene == "gameover")
		{
			Console.WriteLine("Scene gameover. The ship flies away with:");
			foreach (var stat in typeof(GGameStats).GetFields())
				Console.WriteLine("  {0}: {1}", stat.Name, stat.GetValue(null));
			Running = false;
			return;
		}

		BuildShip();
		foreach (var obj in GameObject.Scene.ToArray())
			obj.SendMessage("Start");
	}

	/// <summary>
	/// The objects of the "generationship" scene that the scripts expect.
	/// </summary>
	private static void BuildShip()
	{
		var subtitles = new GameObject("Subtitles");
		subtitles.AddComponent<GUIText>();
		subtitles.AddComponent<Subtitles>();
		var ai = new GameObject("AI");
		ai.AddComponent<AudioSource>();
		ai.AddComponent<AI>().SubtitlesObject = subtitles;
		new GameObject("Choices").AddComponent<GUIText>();

		var gameOverText = new GameObject("GameOverText").AddComponent<GUIText>();
		gameOverText.text = "GAME OVER\nPress Space to try again";
		gameOverText.color = Color.clear;
		gameOverText.enabled = false;

		var fader = new GameObject("Fader");
		fader.AddComponent<GUITexture>();
		fader.AddComponent<ScreenFadeInOut>();

		var progressBar = new GameObject("ProgressBar");
		progressBar.AddComponent<GUITexture>();
		progressBar.AddComponent<GUIText>();
		progressBar.AddComponent<ProgressBar>();

		foreach (var icon in new[] { "IconO2", "IconRadiance", "IconElectricity" })
			new GameObject(icon).AddComponent<GUITexture>();

		var player = new GameObject("Player");
		player.AddComponent<Collider>();

		var camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0f, 10f, -6f);
		camera.AddComponent<CameraScript>().FollowObject = player;

		var door = new GameObject("Door");
		door.transform.position = new Vector3(0f, 0f, 10f);
		door.AddComponent<AudioSource>();
		var doors = door.AddComponent<Doors>();
		doors.LeftDoor = new GameObject("LeftDoor");
		doors.LeftDoor.transform.position = new Vector3(-1f, 0f, 10f);
		doors.LeftDoor.transform.right = new Vector3(-1f, 0f, 0f);
		doors.RightDoor = new GameObject("RightDoor");
		doors.RightDoor.transform.position = new Vector3(1f, 0f, 10f);
		doors.Open = Resources.Load<AudioClip>("Open");
		doors.Close = Resources.Load<AudioClip>("Close");

		for (int i = 0; i < _terminals.Length; i++)
		{
			var terminal = new GameObject(_terminals[i]);
			terminal.transform.position = new Vector3(4f * i, 0f, -10f);
			terminal.AddComponent<Terminal>();
		}

		foreach (var tag in _tags)
			new GameObject(tag).tag = tag;
	}

	/// <summary>
	/// The text as a player sees it: nothing while it is disabled or clear.
	/// </summary>
	private static string TextOf(string name)
	{
		var text = GameObject.Find(name).GetComponent<GUIText>();
		return text.enabled && text.color.a > 0f ? text.text : string.Empty;
	}

	private static void Watch(string what, string value)
	{
		string old;
		_onScreen.TryGetValue(what, out old);
		if ((old ?? string.Empty) == value)
			return;
		_onScreen[what] = value;
		Console.WriteLine("[{0:F2} s] {1}: {2}", Frames * Time.deltaTime, what, value);
	}

	private static void PrintView()
	{
		if (!Running)
			return;
		Console.WriteLine("  icons: O2 {0}, radiation {1}, electricity {2}", TintOf("IconO2"), TintOf("IconRadiance"), TintOf("IconElectricity"));
		Console.WriteLine("  fader {0}, game over text {1}", TintOf("Fader"), GameObject.Find("GameOverText").GetComponent<GUIText>().color);
		Console.WriteLine("  doors {0} {1}, camera {2}", GameObject.Find("LeftDoor").transform.position,
			GameObject.Find("RightDoor").transform.position, GameObject.Find("Main Camera").transform.position);
	}

	private static string TintOf(string name)
	{
		return GameObject.Find(name).GetComponent<GUITexture>().color.ToString();
	}
}
