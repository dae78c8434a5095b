/*
 * Main builds the menu, runs one frame, then passes each typed line to Execute until input ends.
 * Execute picks a case by the first word, and most commands finish with Step. Step runs one 0.1 s
 * frame and then loads any scene a script asked for during that frame. Load clears PlayerLoop's
 * objects and pending calls and rebuilds the scene from scratch, so the new scene's Start methods
 * run only in the next frame. StaticVariables, PlayerPrefs and Time are static, so they outlive
 * scene changes, while every object is recreated.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds each scene in code, as its scene file would, with blank
/// placeholders for art and sound, and turns typed commands into touches, key presses and time.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Load("MainMenuScene");
		Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				// A number that will not parse makes int.Parse, float.Parse or Convert.ChangeType
				// throw FormatException, which is reported and skipped. Any other exception ends
				// the loop. An empty line gives an empty first word, which falls to the
				// unknown-command case.
				Execute(line.Trim());
			}
			catch (FormatException)
			{
				Console.WriteLine("Bad value: " + line);
			}
		}
	}

	public static void Execute(string line)
	{
		// The limit of two keeps the rest of the line whole as the argument, so "set CarCounter 5"
		// gives "set" and "CarCounter 5".
		string[] words = line.Split(new char[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		GameObject target;
		switch (words[0])
		{
			case "level":
				// As the level selection screen would.
				StaticVariables.LevelCounter = int.Parse(arg);
				PlayerPrefs.SetInt("SelectedLevel", StaticVariables.LevelCounter);
				// LoadLevel only records the request; the Step below runs the current frame and
				// then builds "Level".
				Application.LoadLevel("Level");
				Step();
				break;
			case "load":
				if (Load(arg))
					Step();
				else
					Console.WriteLine("Unknown scene: " + arg);
				break;
			case "click":
				// Find skips objects that are inactive in the hierarchy, so a button under a
				// hidden parent cannot be clicked.
				target = GameObject.Find(arg);
				if (target == null)
				{
					Console.WriteLine("No active object named " + arg);
					break;
				}
				// Down and up are sent in separate frames, so scripts see one 0.1 s frame between
				// the press and the release.
				target.SendMessage("OnMouseDown");
				Step();
				target.SendMessage("OnMouseUp");
				Step();
				break;
			case "back":
				// RunFrame resets the key to None when the frame ends, so Escape counts as pressed
				// for exactly one frame.
				Input.key = KeyCode.Escape;
				Step();
				break;
			case "wait":
				// The argument is in seconds and becomes tenths: "wait 1.8" gives 18 frames. A
				// value under 0.05 gives no frame at all.
				for (int i = (int)Math.Round(float.Parse(arg) * 10); i > 0; i--)
					Step();
				break;
			case "show":
				foreach (GameObject o in PlayerLoop.objects)
					if (o.activeInHierarchy)
					{
						TextMesh text = o.GetComponent<TextMesh>();
						Console.WriteLine(o.name + " " + o.transform.position + " " + o.transform.rotation + (text != null ? " \"" + text.text + "\"" : ""));
					}
				// PlayerPrefs.values is a SortedDictionary, so keys print in sorted order.
				foreach (string key in PlayerPrefs.values.Keys)
					Console.WriteLine("PlayerPrefs " + key + " = " + PlayerPrefs.values[key]);
				break;
			case "set":
				// As the gameplay scripts that are not part of this code would.
				string[] pair = arg.Split(' ');
				// GetField matches a public static field by its exact, case-sensitive name.
				// ChangeType then parses the text into that field's type, so "5" becomes an int
				// and "true" a bool.
				FieldInfo field = typeof(StaticVariables).GetField(pair[0]);
				if (field == null || pair.Length < 2)
				{
					Console.WriteLine("No StaticVariables field " + arg);
					break;
				}
				field.SetValue(null, Convert.ChangeType(pair[1], field.FieldType));
				Step();
				break;
			case "open":
				// As the pause button that is not part of this code would.
				target = null;
				// Unlike Find, this loop also sees inactive objects, which is what lets it reach a
				// hidden dialog. With duplicate names, the last match wins.
				foreach (GameObject o in PlayerLoop.objects)
					if (o.name == arg)
						target = o;
				if (target == null)
				{
					Console.WriteLine("No object named " + arg);
					break;
				}
				target.SetActive(true);
				Step();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// Runs one frame of 0.1 s, then loads the scene asked for, when it is one of this code's.
	/// </summary>
	public static void Step()
	{
		PlayerLoop.RunFrame(0.1f);
		string asked = Application.requestedLevel;
		Application.requestedLevel = null;
		if (asked == null)
			return;
		// Load followed by Step runs the new scene's first frame inside this same call. If that
		// frame asks for another scene, the chain continues. When the name is unknown, the current
		// scene stays.
		if (Load(asked))
			Step();
		else
			Console.WriteLine("Scene " + asked + " is not part of this code");
	}

	public static bool Load(string scene)
	{
		// The list is reset on every load. Application.loadedLevel is the index into it, so
		// "Level" gives 2.
		Application.levels = new string[] { "MainMenuScene", "ModeSelection", "Level" };
		if (Array.IndexOf(Application.levels, scene) < 0)
			return false;
		// Objects and pending Invoke or coroutine calls of the old scene are dropped here, before
		// the new ones are made.
		PlayerLoop.Unload();
		Application.loadedLevelName = scene;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<AudioSource>();
		AudioScript audio = camera.AddComponent<AudioScript>();
		audio.BackgroundMusic = new AudioClip(scene + " music");
		audio.ButtonClick = new AudioClip("click");
		// playMusic(index) reads Sounds[index], so valid sound indices run from 0 to 12.
		audio.Sounds = new AudioClip[13];
		for (int i = 0; i < audio.Sounds.Length; i++)
			audio.Sounds[i] = new AudioClip("sound " + i);
		if (scene == "MainMenuScene")
		{
			new GameObject("StartAppCaller").AddComponent<StartAppShowScript>();
			MainMenuClickListeners menu = new GameObject("Menu").AddComponent<MainMenuClickListeners>();
			menu.Play = Button("Play", null);
			menu.RateUs = Button("RateUs", null);
			menu.MoreApps = Button("MoreApps", null);
		}
		else if (scene == "ModeSelection")
		{
			ModeSelection mode = new GameObject("Modes").AddComponent<ModeSelection>();
			mode.FreeMode = Button("FreeMode", null);
			mode.Challenge = Button("Challenge", null);
			mode.Back = Button("Back", null);
		}
		else
		{
			BuildLevel();
		}
		return true;
	}

	/// <summary>
	/// Parents are made before their children. Because PauseScreen, ObjSuccess, ObjFail and Cage
	/// are hidden only after that, their children are hidden with them. Arrow is Player's first
	/// child, so Player.transform.GetChild(0) is the arrow.
	/// </summary>
	static void BuildLevel()
	{
		MainScript level = new GameObject("Level").AddComponent<MainScript>();
		level.Player = Make("Player", null);
		level.Player.tag = "Player";
		level.Player.AddComponent<Animation>();
		level.Arrow3d = Make("Arrow", level.Player);
		level.Arrow3d.tag = "Arrow";
		// Attack is a child of Buttons, so hiding Buttons also hides Attack from Find and from
		// clicks.
		level.Buttons = Make("Buttons", null);
		level.AttackButton = Button("Attack", level.Buttons);
		level.TimeText = Text("TimeText", null);
		level.ScoreText = Text("ScoreText", null);
		level.TotalScore = Text("TotalScore", null);

		level.Objective = Make("Objective", null);
		level.ObjText = Text("ObjText", level.Objective);
		level.ObjText2 = Text("ObjText2", level.Objective);
		OkButton ok = level.Objective.AddComponent<OkButton>();
		ok.OKbutton = Button("OK", level.Objective);
		ok.Objective = level.Objective;

		level.PauseScreen = Make("PauseScreen", null);
		PauseMenuButtons pause = level.PauseScreen.AddComponent<PauseMenuButtons>();
		pause.MainMenuButton = Button("MainMenu", level.PauseScreen);
		pause.NotNowButton = Button("NotNow", level.PauseScreen);
		pause.Restart = Button("Restart", level.PauseScreen);
		pause.PauseObj = level.PauseScreen;
		pause.Buttons = level.Buttons;
		level.PauseScreen.SetActive(false);
		level.ObjSuccess = Make("ObjSuccess", null);
		level.ObjSuccess.SetActive(false);
		level.ObjFail = Make("ObjFail", null);
		level.ObjFail.SetActive(false);
		level.Cage = Make("Cage", null);
		level.Cage.tag = "Cage";
		level.Cage.SetActive(false);

		level.DinoPositions = new Transform[10];
		level.Objectives = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			level.DinoPositions[i] = Make("DinoPosition" + (i + 1), null).transform;
			// For example, i = 3 gives DinoPosition4 at (30, 0, 5), turned 108 degrees about y.
			level.DinoPositions[i].position = new Vector3(i * 10, 0, 5);
			level.DinoPositions[i].rotation = Quaternion.Euler(0, i * 36, 0);
			level.Objectives[i] = Make("Objective" + (i + 1), level.Objective);
		}
		level.CagePosition = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			level.CagePosition[i] = Make("CagePosition" + (i + 1), null).transform;
			// Every slot has a distinct x, from 0 to 60, so a cage's position shows which slot it
			// took.
			level.CagePosition[i].position = new Vector3(i * 20, 0, 50);
		}
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
			o.transform.SetParent(parent.transform);
		return o;
	}

	static GameObject Button(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		// DialogButton is what the click command's OnMouseDown and OnMouseUp messages reach.
		o.AddComponent<DialogButton>();
		return o;
	}

	static TextMesh Text(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<TextMesh>();
	}
}
