// The start: does the host's part and no more. Builds level 0 as the scene would hold it (Level.cs),
// runs frames at 60 a second and turns typed commands into taps, keys and button presses, printing
// what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// The scene's buttons, each bound to UIMAnagerScript's public method of that name; a press
	/// comes after a frame, as it would once a loaded level has started.
	/// </summary>
	static readonly string[] Buttons = { "startGame", "pauseGame", "resumeGame", "replayGame", "switchSoundValue", "switchAnimationValue", "activateInstruction" };

	/// <summary>
	/// An optional argument seeds Random, for a run that can be played again the same way.
	/// </summary>
	public static void Main(string[] args) {
		if (args.Length > 0) {
			UnityEngine.Random.InitState(int.Parse(args[0]));
		}
		Launch();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// Loads level 0 on a portrait screen and runs two frames: on the first launch the level makes
	/// TrackSetter and loads itself again, then the main menu starts.
	/// </summary>
	public static void Launch() {
		Screen.width = 640;
		Screen.height = 960;
		Engine.RegisterLevel(0, Level.Build);
		Engine.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
	}

	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case null:
				break;
			case "click":
				Engine.Tap(Number(words[1]), Number(words[2]));
				Engine.Frame();
				break;
			case "key":
				Engine.Key(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame();
				break;
			case "press" when Buttons.Contains(words[1]):
				Engine.Frame();
				typeof(UIMAnagerScript).GetMethod(words[1]).Invoke(UIMAnagerScript.instance, null);
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0 && !Engine.quit; i--) {
					Engine.Frame();
				}
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: click X Y | key Escape | press " + string.Join("|", Buttons) + " | wait SECONDS | show");
				break;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Each active object that draws, with its position, text and AnimationNumber, then the music.
	/// </summary>
	static void Show() {
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy)) {
			TextMesh text = go.GetComponent<TextMesh>();
			Animator animator = go.GetComponent<Animator>();
			if (text != null || go.GetComponent<SpriteRenderer>() != null) {
				Console.WriteLine(go.name + " " + go.transform.position + (text != null ? " \"" + text.text + "\"" : "") + (animator != null ? " anim " + animator.GetInteger("AnimationNumber") : ""));
			}
		}
		SoundManagerScript sound = SoundManagerScript.instance;
		Console.WriteLine("music: " + (sound.mainMenuMusic.isPlaying ? "menu" : sound.GamePlayMusic.isPlaying ? "game play" : "none"));
	}
}
