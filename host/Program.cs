// The start: a console stand-in for the Unity player. It loads the home scene, then reads one command a
// line from standard input and prints what a player would see and hear after each (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using PriraDor;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Register has to come first, since RequestLoad only accepts names that were added, and
	/// LoadLevel only marks the scene as pending. The first frame builds that scene at its end and
	/// runs Awake on it. The second frame runs Start and then Update, so the first report shows a
	/// started scene.
	/// </summary>
	public static void Main ()
	{
		Scenes.Register ();
		Application.LoadLevel (EncryptManager.getInstance ().decode ("cSE+KQ=="));
		Engine.Frames (2);
		Report ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// A trailing number is the frame count: "key LeftArrow 30" holds the key for 30
			// frames, while "key LeftArrow" and a lone "wait" give 1. "click" and "show" parse a
			// count but never use it.
			int frames = words.Length > 1 && int.TryParse (words [words.Length - 1], out int n) ? n : 1;
			// Any exception lands in the catch below: an unknown command, a missing second word,
			// an unknown key, or a name that matches nothing. It prints "cannot do" and skips the
			// report for that line.
			try {
				Run (words, frames);
			} catch (Exception) {
				Console.WriteLine ("cannot do: " + line);
				continue;
			}
			Report ();
		}
	}

	static void Run (string[] words, int frames)
	{
		switch (words [0]) {
		case "key":
			// Enum.Parse throws for any name that is not a KeyCode member.
			var key = Enum.Parse<KeyCode> (words [1]);
			Engine.KeyDown (key);
			Engine.Frames (frames);
			// KeyUp only clears the held key. The pressed-this-frame set is emptied at the end of
			// every Frame, so GetKeyDown is true during the first frame only.
			Engine.KeyUp (key);
			break;
		case "touch":
			// The second word must name a public field of MainScene. Any other name makes GetField
			// return null, and GetValue then throws.
			var button = (ETCButton)typeof(MainScene).GetField (words [1]).GetValue (MainScene.Instance);
			button.onDown.Invoke ();
			for (int i = 0; i < frames; i++) {
				// onPressed is raised once before each frame, so it fires as many times as frames
				// run.
				button.onPressed.Invoke ();
				Engine.Frame ();
			}
			button.onUp.Invoke ();
			break;
		case "click":
			string[] parts = words [1].Split ('.');
			// The first matching script is used, in the order the objects were made; only active
			// objects are searched.
			var target = Engine.Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ())
				.First (c => c.GetType ().Name == parts [0]);
			var method = target.GetType ().GetMethod (parts [1]);
			// Each parameter of the method gets null.
			method.Invoke (target, new object[method.GetParameters ().Length]);
			Engine.Frame ();
			break;
		case "show":
			// Objects also lists inactive objects, so this can show a popup that waits inactive.
			Engine.Objects.First (o => o.name == words [1]).SetActive (true);
			Engine.Frame ();
			break;
		case "wait":
			Engine.Frames (frames);
			break;
		default:
			throw new ArgumentException ();
		}
	}

	/// <summary>The scene, the active labels, the open popups, the hero and the sounds playing.</summary>
	static void Report ()
	{
		// Labels and popups are only reported from active objects.
		var active = Engine.Objects.Where (o => o.activeInHierarchy).ToList ();
		var report = new List<string> { "scene: " + Engine.LoadedLevel };
		report.Add ("labels: " + string.Join (" | ", active.Select (o => o.GetComponent<UILabel> ()).Where (l => l != null).Select (l => l.text)));
		report.Add ("popups: " + string.Join (", ", active.Select (o => o.name).Where (Scenes.Popups.Contains)));
		var hero = UnityEngine.Object.FindObjectOfType<PlayerController> ();
		if (hero != null)
			report.Add ("hero: " + hero.transform.position + " " + hero.GetComponent<tk2dSpriteAnimator> ().clipName);
		var sound = UnityEngine.Object.FindObjectOfType<SoundManager> ();
		if (sound != null)
			report.Add ("playing: " + string.Join (", ", typeof(SoundManager).GetFields ()
				.Where (f => f.GetValue (sound) is AudioSource source && source.isPlaying).Select (f => f.Name)));
		Console.WriteLine (string.Join (Environment.NewLine + "  ", report));
	}
}
