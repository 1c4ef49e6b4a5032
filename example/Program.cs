/*
 * Drives the game from the console in place of the Unity player. Main starts a run whose game mode
 * is the first argument, or 1 if there is none. It runs one frame so the first scene's scripts
 * start and draw, then prints the screen. After that it reads one command per line until input
 * ends or the game calls Application.Quit. Start registers two scene builders that set up objects
 * and fields in code. Run turns a command into Engine input and frames, and Show and Board read
 * the objects back as text. The tests call the same four methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App42Demo;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scenes "first" and "main" in code, as the editor would have set
/// them, runs the frame loop on typed commands and prints what would be on the screen.
/// </summary>
public static class Program
{
	/// <summary>
	/// The board size: BuildMain hands it to Basement as horiz_ratio and vert_ratio, and Board uses
	/// it to map positions to cells.
	/// </summary>
	public const int Columns = 5, Rows = 8;
	static int gameMode;

	public static void Main(string[] args)
	{
		// int.Parse throws if the argument is not a number.
		Start(args.Length > 0 ? int.Parse(args[0]) : 1);
		Engine.Frame();
		Console.WriteLine(Show());
		string line;
		while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
		{
			Run(line);
			Console.WriteLine(Show());
		}
	}

	/// <summary>
	/// Registers both scenes and builds "first"; its scripts start in the next frame.
	/// </summary>
	public static void Start(int mode)
	{
		gameMode = mode;
		Engine.AddScene("first", BuildFirst);
		Engine.AddScene("main", BuildMain);
		Engine.Start("first");
	}

	/// <summary>
	/// Runs one command: the frames that carry its input, then one more so that its effect shows.
	/// </summary>
	public static void Run(string command)
	{
		string[] words = command.Trim().Split(' ');
		// rest is everything after the first word and one separator, so "click How to play" gives
		// "How to play". A bare "type" gives "", which types an empty text.
		string rest = command.Length > words[0].Length ? command.Substring(words[0].Length + 1) : "";
		// The words after the first are read as invariant-culture floats, and a word that does not
		// parse becomes 0. For example, "swipe 100 400 300 400" gives [100, 400, 300, 400].
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (words[0])
		{
			case "click": Engine.Click(rest); break;
			case "type": Engine.Type(rest); break;
			case "slide": Engine.Slide(n[0]); break;
			case "key": Engine.Press(words[1]); break;
			// A Began touch at the first two numbers goes in one frame, and an Ended touch at the
			// last two goes in the next. A tap's two numbers serve as both ends.
			case "tap":
			case "swipe":
				Engine.Touch(TouchPhase.Began, n[0], n[1]);
				Engine.Frame();
				Engine.Touch(TouchPhase.Ended, n[n.Length - 2], n[n.Length - 1]);
				break;
			case "wait":
				// With the two frames after the switch, this adds up to round(seconds / Step) + 1
				// frames. For example, "wait 1" runs 49 frames here plus 2 below, which is 51
				// frames or 1.02 s at time scale 1.
				for (int i = 1; i < Math.Round(n[0] / Engine.Step); i++)
					Engine.Frame();
				break;
			// return skips the two frames below, so an unknown command leaves the game untouched.
			default: Console.WriteLine("commands: click CAPTION, type TEXT, slide VALUE, key left|right|down, tap X Y, swipe X1 Y1 X2 Y2, wait SECONDS"); return;
		}
		// Engine clears Input and GUI input at the end of each frame, so only the first frame sees
		// the command. A click acts inside OnGUI, so its result is drawn only by the second
		// frame's OnGUI.
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// The controls drawn in the last frame, the text of each active GUIText and, in the game,
	/// the board.
	/// </summary>
	public static string Show()
	{
		// Each drawn control is shown as "[kind] text", then each active GUIText as "name: text"
		// with newlines removed. A null text shows as empty.
		IEnumerable<string> lines = Engine.Drawn.Select(d => "[" + d.kind + "] " + d.text)
			.Concat(Engine.objects.Where(o => o.activeSelf && o.GetComponent<GUIText>() != null)
				.Select(o => o.name + ": " + (o.GetComponent<GUIText>().text ?? "").Replace("\n", "")));
		if (Engine.objects.Any(o => o.GetComponent<Basement>() != null))
			lines = lines.Concat(Board());
		return string.Join("\n", lines) + "\n";
	}

	/// <summary>
	/// The mesh name of each active digit cube at its cell, '.' for an empty cell, top row first.
	/// </summary>
	public static string[] Board()
	{
		string[,] cells = new string[Columns, Rows];
		// Only active cubes count, so the inactive "Digit" prefab never shows on the board.
		foreach (GameObject cube in Engine.objects.Where(o => o.activeSelf && o.GetComponent<CubeProp1>() != null))
		{
			// (Columns - 1) / 2 is integer division, 4 / 2 = 2, so x = -2..2 maps to columns 0..4.
			// For example, a cube at (-1, 6.6) lands in column 1, row 7, which is the second entry
			// of Board()[0]. Positions outside the grid are skipped, and a later cube in the same
			// cell overwrites an earlier one.
			int column = (int)Math.Round(cube.transform.position.x + (Columns - 1) / 2), row = (int)Math.Round(cube.transform.position.y);
			if (column >= 0 && column < Columns && row >= 0 && row < Rows)
				cells[column, row] = cube.GetComponent<MeshFilter>().mesh.name;
		}
		return Enumerable.Range(0, Rows).Reverse()
			.Select(row => string.Join(" ", Enumerable.Range(0, Columns).Select(column => cells[column, row] ?? "."))).ToArray();
	}

	static void BuildFirst()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		MainMenu menu = camera.AddComponent<MainMenu>();
		menu.guiski = new[] { new GUISkin(), new GUISkin() };
		menu.audiofile = new AudioClip();
		camera.AddComponent<ScoreControl>();
		GameObject background = new GameObject("Background"), bottom = new GameObject("Bottom background");
		background.transform.localScale = new Vector3(10, 10, 1);
		bottom.transform.localScale = new Vector3(10, 2, 1);
		Menu scaler = background.AddComponent<Menu>();
		scaler.obj_to_scale1 = background.transform;
		scaler.obj_to_scale2 = bottom.transform;
	}

	/// <summary>
	/// ScoreControl sits on the same object as Basement because a message reaches only the
	/// behaviours of the object it is sent to.
	/// </summary>
	static void BuildMain()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		Basement game = camera.AddComponent<Basement>();
		camera.AddComponent<ScoreControl>();

		GameObject pause = new GameObject("Pause");
		// This places a 64×64 rectangle at (400, 720) on the 480×800 screen, so a tap at (420,
		// 740) falls inside it.
		pause.AddComponent<GUITexture>().pixelInset = new Rect(Screen.width - 80, Screen.height - 80, 64, 64);
		PauseGame pauseGame = pause.AddComponent<PauseGame>();
		pauseGame.guiski = new GUISkin();
		pauseGame.guiskiGameOver = new GUISkin();
		pauseGame.audiofile = new AudioClip();

		GameObject banner = new GameObject("Level banner");
		banner.AddComponent<Animation>();
		game.YourScoreTxt = Text("Score");
		game.HighScoreTxt = Text("Best");
		game.RatioTxt = Text("Ratio");
		game.LevelTxt = Text("Level");
		game.LevelShowTxt = banner.AddComponent<GUIText>();
		game.LevelShowTr = banner.transform;

		GameObject tile = new GameObject("Tile");
		// The tile is kept inactive so it gets no frames.
		tile.SetActive(false);
		GameObject cube = new GameObject("Digit");
		cube.AddComponent<MeshFilter>();
		cube.AddComponent<MeshRenderer>();
		cube.AddComponent<AudioSource>();
		CubeProp1 digit = cube.AddComponent<CubeProp1>();
		digit.MaxValue = 10;
		// The ten meshes and materials are named "1" to "10", and Board prints these names.
		digit.mesh_ar = Enumerable.Range(1, 10).Select(i => new Mesh { name = i.ToString() }).ToArray();
		digit.mater_ar = Enumerable.Range(1, 10).Select(i => new Material { name = i.ToString() }).ToArray();
		digit.TimeOfRotation = 1;
		digit.SelfRotation = true;
		digit.partsys = new GameObject("Fire").AddComponent<ParticleSystem>();
		digit.StartLifePartEmit = new GameObject("Sparks").AddComponent<ParticleEmitter>();
		digit.fire = new AudioClip();
		digit.newdigit = new AudioClip();
		cube.SetActive(false);

		game.GameMode = gameMode;
		game.cubeBasePrefab = tile.transform;
		game.cubePropPrefab = cube.transform;
		game.horiz_ratio = Columns;
		game.vert_ratio = Rows;
		game.ObjGenerationDelay = 1;
		game.ObjDropDelay = 5;
		game.ObjDropDelayStep = 0.5f;
		game.GameOverObject = pause.transform;
		game.LevelsDropDelay = new float[] { 20, 50, 100, 200, 400, 800 };
	}

	static GUIText Text(string name)
	{
		return new GameObject(name).AddComponent<GUIText>();
	}
}
