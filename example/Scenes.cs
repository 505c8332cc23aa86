using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The build's scene list. Each scene is built in code from just the objects the scripts look up or
/// touch: a root tagged Section with the section's script and buttons, and cameras looking down on them.
/// Art is a blank material.
/// </summary>
public static class Scenes
{
	public static void register()
	{
		Engine.scenes.Clear();
		add("SectionStartScreen", () => {
			GameObject global = new GameObject("Global");
			global.AddComponent<AudioSource>();
			global.AddComponent<Global>();
		});
		add("SectionLogo2Screen", () => {
			GameObject root = section<SectionLogo2Screen>("SectionLogo2Screen");
			sprite("Ball", root, 0, 0);
			sound("AudioWhack", root);
		});
		add("SectionTitleScreen", () => {
			GameObject root = section<MonoBehaviour>("SectionTitleScreen");
			button("BtnPlay", root, 0, 0, "Global", "checkForSavedGame", null);
			button("BtnControls", root, -5, -3, "Global", "loadSection", "controls");
			button("BtnInstructions", root, -1.7f, -3, "Global", "loadSection", "instructions");
			button("BtnOptions", root, 1.7f, -3, "Global", "loadSection", "options");
			button("BtnTopScores", root, 5, -3, "Global", "loadSection", "topScores");
		});
		add("SectionControlsScreen", () => controls("home"));
		add("SectionControlsScreen2", () => controls("gameplay"));
		add("SectionInstructionsScreen", () => {
			GameObject root = menu<SectionInstructionsScreen>("SectionInstructionsScreen", "home");
			for (int i = 1; i <= 9; i++) sprite("Page" + i, root, (i - 1) * 9.75f, 1);
			button("BtnLeft", root, -5, -2.5f, "SectionInstructionsScreen", "setScrollingDir", "-1");
			button("BtnRight", root, 5, -2.5f, "SectionInstructionsScreen", "setScrollingDir", "1");
		});
		add("SectionOptionsScreen", () => menu<MonoBehaviour>("SectionOptionsScreen", "home"));
		add("SectionOptionsScreen2", () => menu<MonoBehaviour>("SectionOptionsScreen2", "gameplay"));
		add("SectionTopScoreScreen", () => menu<MonoBehaviour>("SectionTopScoreScreen", "home"));
		add("SectionLoadGameScreen", () => {
			GameObject root = menu<SectionLoadGameScreen>("SectionLoadGameScreen", "home");
			scorecard(root, 0);
			button("BtnContinue", root, -2, -4, "Global", "loadSection", "gameplay");
			button("BtnNewGame", root, 2, -4, "Global", "loadSection", "restartGame");
		});
		add("SectionLoadingScreen", () => section<SectionLoadingScreen>("SectionLoadingScreen"));
	}

	static void add(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

	static GameObject obj(string name, GameObject parent, float x, float y, float z, float width = 1, float depth = 1)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(width, 1, depth);
		return o;
	}

	static GameObject sprite(string name, GameObject parent, float x, float z)
	{
		GameObject o = obj(name, parent, x, 1, z);
		o.AddComponent<Renderer>();
		return o;
	}

	static AudioSource sound(string name, GameObject parent)
	{
		AudioSource source = obj(name, parent, 0, 0, 0).AddComponent<AudioSource>();
		source.length = 1;
		return source;
	}

	static GameObject camera(string name, float x)
	{
		GameObject o = obj(name, null, x, 10, 0);
		o.AddComponent<Camera>();
		return o;
	}

	/// <summary>The root tagged Section, carrying the section's script, and the menus' camera.</summary>
	static GameObject section<T>(string name) where T : MonoBehaviour, new()
	{
		camera("Main Camera", 0);
		GameObject root = obj(name, null, 0, 0, 0);
		root.tag = "Section";
		if (typeof(T) != typeof(MonoBehaviour)) root.AddComponent<T>();
		return root;
	}

	/// <summary>A menu: its section, a loading screen and a back button to Global.loadSection.</summary>
	static GameObject menu<T>(string name, string back) where T : MonoBehaviour, new()
	{
		GameObject root = section<T>(name);
		sprite("LoadingScreen", root, 0, 0);
		button("BtnBack", root, -6, 4, "Global", "loadSection", back);
		return root;
	}

	static void controls(string back)
	{
		GameObject root = menu<SectionControlsScreen>("SectionControlsScreen", back);
		sprite("SelectBox", root, 0, 0);
		button("SelectRelative", root, -3, 0, "SectionControlsScreen", "selectControls", "relative");
		button("SelectAbsolute", root, 3, 0, "SectionControlsScreen", "selectControls", "absolute");
	}

	static GameObject button(string name, GameObject parent, float x, float z, string target, string message, string value, float width = 3)
	{
		GameObject o = obj(name, parent, x, 1, z, width, 1.5f);
		o.AddComponent<Collider>();
		o.AddComponent<Renderer>();
		ButtonMessage send = o.AddComponent<ButtonMessage>();
		send.target = target;
		send.message = message;
		send.value = value;
		o.AddComponent<RollOver>();
		o.AddComponent<ButtonAnimation>();
		return o;
	}

	/// <summary>The digits Global.setScoreDisplay fills: scores, pars and bests of 18 holes, and the total.</summary>
	static void scorecard(GameObject parent, float x)
	{
		for (int i = 1; i <= 18; i++)
		{
			digit("Score" + i, parent, x - 6.8f + 0.8f * (i - 1), 2);
			digit("Par" + i, parent, x - 6.8f + 0.8f * (i - 1), 1);
			digit("Best" + i, parent, x - 6.8f + 0.8f * (i - 1), 0);
		}
		obj("TotalSpot1", parent, x + 1, 1, -1.5f);
		obj("TotalSpot2", parent, x + 0.5f, 1, -1.5f);
		GameObject total = obj("Total", parent, x, 1, -1.5f);
		for (int i = 1; i <= 3; i++) digit("Total" + i, total, x + 0.5f * (i - 1), -1.5f);
	}

	static void digit(string name, GameObject parent, float x, float z)
	{
		sprite(name, parent, x, z).AddComponent<NumberAnimation>();
	}
}
