/*
 * Turns lines of text into actions on the simulated player. Run resets the engine with a
 * preferences file, fills the scene list, builds scene 0 and gives it one frame, then builds scene
 * 1 before reading any command. Each command sets Engine.finger, runs frames, feeds typed text to
 * the open keyboard or to GUI.typed, or writes object state or preferences to the log. A point is
 * given either as screen coordinates or as the name of an object that a camera shows.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part. It loads the scene list's first scene, goes on to the logo, and reads
/// one command a line from standard input: the device's input, frames to run, and what to show.
/// </summary>
public static class Host
{
	public static void Main(string[] args)
	{
		Run(Console.In, args.Length > 0 ? args[0] : "playerprefs.txt");
	}

	public static void Run(TextReader input, string prefsFile)
	{
		Engine.Reset(prefsFile);
		Scenes.register();
		// Engine.LoadLevel builds a scene at once, not at the end of a frame. The single Frame
		// gives scene 0's scripts their Start before scene 1 replaces the scene.
		Engine.LoadLevel(0);
		Engine.Frame();
		Engine.LoadLevel(1);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			int comment = line.IndexOf('#');
			// Text after '#' is dropped, and the line splits at most once. "tap 240 160 # play"
			// gives the name "tap" and the argument "240 160". A blank line gives no words and is
			// skipped.
			string[] words = (comment < 0 ? line : line.Substring(0, comment)).Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			if (words.Length > 0) command(words[0], words.Length > 1 ? words[1] : "");
		}
	}

	static void command(string name, string argument)
	{
		switch (name)
		{
		// Run steps in frames of 0.02 s, so "wait 1" runs 50 frames.
		case "wait": Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
		case "touch": Engine.finger = point(argument); break;
		case "release": Engine.finger = null; break;
		case "tap":
			// The finger stays down for 5 frames, so scripts see Began and then Stationary. The 5
			// frames after release let the lift be seen before the next command.
			Engine.finger = point(argument);
			Engine.Run(0.1f);
			Engine.finger = null;
			Engine.Run(0.1f);
			break;
		case "type":
			// Text goes to an open keyboard if there is one; otherwise the next GUI.TextField
			// picks it up from GUI.typed.
			if (iPhoneKeyboard.current != null && iPhoneKeyboard.current.active) iPhoneKeyboard.current.text += argument;
			else GUI.typed += argument;
			break;
		case "done": if (iPhoneKeyboard.current != null) iPhoneKeyboard.current.active = false; break;
		case "focus": Engine.Focus(); break;
		case "show": show(argument); break;
		case "prefs": foreach (var pair in PlayerPrefs.all) Engine.Log(pair.Key + "=" + pair.Value); break;
		default: Engine.Log("error: unknown command " + name); break;
		}
	}

	/// <summary>A screen point "X Y", or the point where a camera shows the object of that name.</summary>
	static Vector2? point(string argument)
	{
		string[] xy = argument.Split(' ');
		// Exactly two parts are read as coordinates, so "240 160" is a point; any other argument
		// is looked up as an object name.
		if (xy.Length == 2) return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		GameObject o = GameObject.Find(argument);
		Vector2? shown = o ? onScreen(o) : null;
		if (shown == null) Engine.Log("error: " + argument + " is not on screen");
		return shown;
	}

	static Vector2? onScreen(GameObject o)
	{
		foreach (Camera c in Camera.allCameras)
		{
			Vector3 p = c.WorldToScreenPoint(o.transform.position);
			// The first camera that projects the object inside the screen, edges included, gives
			// the point, and its depth is dropped.
			if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return p;
		}
		return null;
	}

	static void show(string name)
	{
		// FindAny also finds inactive objects, so show can report on hidden ones.
		GameObject o = Engine.FindAny(name);
		if (o == null)
		{
			Engine.Log("error: no object " + name);
			return;
		}
		string line = name + " active=" + o.active + " position=" + text(o.transform.position) + " scale=" + text(o.transform.localScale);
		Vector2? p = onScreen(o);
		if (p != null) line += " screen=" + number(p.Value.x) + "," + number(p.Value.y);
		if (o.rigidbody) line += " velocity=" + text(o.rigidbody.velocity);
		if (o.renderer)
		{
			Vector2 offset = o.renderer.material.GetTextureOffset("_MainTex");
			line += " renderer=" + o.renderer.enabled + " offset=" + number(offset.x) + "," + number(offset.y) + " alpha=" + number(o.renderer.material.color.a);
		}
		if (o.audio) line += " volume=" + number(o.audio.volume) + " playing=" + o.audio.isPlaying;
		Engine.Log(line);
	}

	static string text(Vector3 v) { return number(v.x) + "," + number(v.y) + "," + number(v.z); }

	/// <summary>
	/// For example, 1.23456 becomes "1.235" and 2 becomes "2", always with a '.' separator.
	/// </summary>
	static string number(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }
}
