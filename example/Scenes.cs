/*
 * Fills Engine.scenes in build order, so a scene's place in the list is its level number. The
 * start scene is 0, the logo is 1, and hole n is 10 + n. Each entry is a lambda that runs when its
 * level loads and builds the objects through a few helpers: obj places and sizes a box, and
 * sprite, button, digit, sound and camera add components to one. Every position is in world units,
 * with x and z forming the top-down screen plane and y giving height. Height decides which
 * collider a tap's raycast hits.
 */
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
		// Clearing first keeps indices from shifting if register runs again after a Reset.
		Engine.scenes.Clear();
		add("SectionStartScreen", () => {
			// Scene 0 has a Global object with its own AudioSource and no camera.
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
			// A null value reaches checkForSavedGame as the message argument.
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
			// With 32 pixels per unit on a 480-pixel screen, the main camera shows x from -7.5 to
			// 7.5. Only Page1 at x 0 starts in view; Page2 is at 9.75 and Page9 at 78.
			for (int i = 1; i <= 9; i++) sprite("Page" + i, root, (i - 1) * 9.75f, 1);
			// ButtonMessage sends its value as a string, so the direction arrives as "-1" or "1".
			button("BtnLeft", root, -5, -2.5f, "SectionInstructionsScreen", "setScrollingDir", "-1");
			button("BtnRight", root, 5, -2.5f, "SectionInstructionsScreen", "setScrollingDir", "1");
		});
		add("SectionOptionsScreen", () => menu<MonoBehaviour>("SectionOptionsScreen", "home"));
		add("SectionOptionsScreen2", () => menu<MonoBehaviour>("SectionOptionsScreen2", "gameplay"));
		add("SectionTopScoreScreen", () => {
			GameObject root = menu<SectionTopScoreScreen>("SectionTopScoreScreen", "home");
			for (int i = 1; i <= 5; i++)
			{
				for (int j = 1; j <= 3; j++)
				{
					// Row i lies at z 3 - i, from 2 down to -2. Letters sit at x -2.2, -1.4 and
					// -0.6, and digits at 1.8, 2.6 and 3.4.
					sprite("Top" + i + "Letter" + j, root, -3 + 0.8f * j, 3 - i).AddComponent<LetterAnimation>();
					digit("Top" + i + "Digit" + j, root, 1 + 0.8f * j, 3 - i);
				}
			}
		});
		add("SectionLoadGameScreen", () => {
			GameObject root = menu<SectionLoadGameScreen>("SectionLoadGameScreen", "home");
			scorecard(root, 0);
			button("BtnContinue", root, -2, -4, "Global", "loadSection", "gameplay");
			button("BtnNewGame", root, 2, -4, "Global", "loadSection", "restartGame");
		});
		add("SectionLoadingScreen", () => section<SectionLoadingScreen>("SectionLoadingScreen"));
		for (int i = 1; i <= 18; i++)
		{
			// A lambda that captured i would share the loop's single variable and see 19 when it
			// ran. The copy gives each hole its own number.
			int number = i;
			add("SectionGameplayHole" + i, () => hole(number));
		}
	}

	static readonly string[] sounds = {
		"AudioPlayerPushOff", "AudioBossFiring1", "AudioBossFiring2", "AudioBossFiring3", "AudioBossFiring4", "AudioBossFiring5",
		"AudioBossFiring6", "AudioFiredMale", "AudioFiredFemale", "AudioWinBoss", "AudioWinMale", "AudioWinFemale", "AudioPlayerHitWall",
		"AudioBossFire1", "AudioBossFire2", "AudioBossFire3", "AudioBossFire4", "AudioChooseBoss", "AudioChooseDriver", "AudioChooseIron",
		"AudioChoosePutter", "AudioFinishBad", "AudioFinishGood", "AudioHole1", "AudioHole4", "AudioHole7", "AudioHole10", "AudioHole13",
		"AudioHole16", "AudioScoreAce", "AudioScoreBirdie", "AudioScoreBogey", "AudioScoreDoubleBogey", "AudioScoreEagle", "AudioScorePar",
		"AudioScoreStrokeLimit", "AudioUseBoss", "AudioUseDriver", "AudioUseIron", "AudioUsePutter", "AudioClap", "AudioGroan" };

	static readonly string[] popups = { "PopupAce", "PopupBirdie", "PopupBogey", "PopupDoubleBogey", "PopupEagle", "PopupPar", "PopupDoublePar", "PopupPenalty", "PopupLimit" };

	/// <summary>
	/// A hole. The course under the Gameplay Camera: a 14 x 6 ground that is the touch area, walled round,
	/// the tee at x -5 and the cup 3 to 9 further right; on holes 2, 5, 8, 11, 14 and 17 a boss patrols
	/// across it at x -3.5, between three points on the even ones and two on the others. The HUD lies 100
	/// to the right under the Hud Camera, its buttons on screen above and below the ground.
	/// </summary>
	static void hole(int number)
	{
		// Holes use a camera named Gameplay Camera in place of Main Camera, still at x 0.
		GameObject root = section<SectionGameplay>("SectionGameplay", "Gameplay Camera");
		// The ground's top is at y 0.5, below every button's top of 1.5 or more. A tap on a button
		// therefore hits the button, and a tap elsewhere on the course hits this touch area.
		GameObject ground = obj("Collision", root, 0, 0, 0, 14, 6);
		ground.AddComponent<Collider>();
		ButtonMessage touchArea = ground.AddComponent<ButtonMessage>();
		touchArea.target = "SectionGameplay";
		touchArea.message = "setTouchingOverGame";
		// The walls lie just outside the 14 x 6 ground: their inner faces are at z ±3 and x ±7.
		wall(ground, 0, 3.25f, 15, 0.5f);
		wall(ground, 0, -3.25f, 15, 0.5f);
		wall(ground, -7.25f, 0, 0.5f, 7);
		wall(ground, 7.25f, 0, 0.5f, 7);
		obj("PlayerStartPoint", root, -5, 1, 0);
		GameObject player = obj("Player", root, -5, 1, 0, 0.5f, 0.5f);
		// Each frame removes 2 × 0.02 = 4% of the x and z velocity, so about 13% of a shot's speed
		// is left after one second.
		player.AddComponent<Rigidbody>().drag = 2;
		player.AddComponent<Collider>();
		player.AddComponent<PlayerCollision>();
		GameObject playerSprite = obj("Sprite", player, -5, 1, 0);
		string[] clubs = { "Driver", "Iron", "Putter", "Special" };
		foreach (string club in clubs) sprite(club, playerSprite, -5, 0).AddComponent<PlayerSpriteAnimation>();
		sprite("Sprite", obj("Arrow", player, -5, 1, 0), -5, 0).AddComponent<ArrowAnimation>();
		// Hole 1 puts the cup at x -2 and hole 7 at x 4, and hole 8 starts the cycle again at -2.
		GameObject goal = obj("Goal", root, -2 + (number - 1) % 7, 1, 0);
		// As a trigger, the cup reports OnTriggerEnter and OnTriggerStay instead of turning the
		// ball back.
		goal.AddComponent<Collider>().isTrigger = true;
		goal.AddComponent<GoalCollision>();
		sprite("Sprite", goal, goal.transform.position.x, 0).AddComponent<GoalAnimation>();
		if (number % 3 == 2)
		{
			GameObject boss = obj("Boss", root, -3.5f, 1, 0);
			boss.AddComponent<Rigidbody>();
			boss.AddComponent<Collider>().isTrigger = true;
			boss.AddComponent<BossCollision>();
			sprite("Sprite", boss, -3.5f, 0).AddComponent<BossSpriteAnimation>();
			// Hole 2 gets points at z -2, 0 and 2, and hole 5 gets points at z -1 and 1.
			float[] patrol = number % 2 == 0 ? new[] { -2f, 0, 2 } : new[] { -1f, 1 };
			for (int i = 0; i < patrol.Length; i++) obj("BossPoint" + i, root, -3.5f, 1, patrol[i]);
		}
		sprite("BtnCancel", root, 0, 0);
		obj("TPS Hoorah", root, 0, 2, 0).AddComponent<Animation>();
		GameObject popupParent = obj("Popups", root, 0, 2, 0);
		foreach (string popup in popups) sprite(popup, popupParent, 0, 0);
		GameObject audio = obj("Audio", root, 0, 0, 0);
		foreach (string name in sounds) sound(name, audio);

		// The HUD is built around x 100 so that only this camera shows it. The course stays under
		// the camera at x 0.
		camera("Hud Camera", 100);
		GameObject hud = obj("HUD", root, 100, 1, 0);
		sprite("BlackTransparentOverlay", hud, 100, 0);
		GameObject stats = obj("CurrentLevelStats", hud, 100, 1, 4.4f);
		foreach (string name in new[] { "TxtHudStroke", "TxtHudHole", "TxtHudPar", "TxtHudBest" }) digit(name, stats, 100, 4.4f);
		GameObject clubButtons = obj("ClubButtons", hud, 100, 1, -4.4f);
		// The club buttons sit at x 94, 98, 102 and 106, and each sends its club name to
		// switchPlayer.
		for (int i = 0; i < 4; i++) button("Btn" + clubs[i], clubButtons, 94 + 4 * i, -4.4f, "SectionGameplay", "switchPlayer", clubs[i]);
		// The lock's top at 2 is above BtnSpecial's top at 1.5, so while the lock is active a tap
		// there hits it. ButtonBlocker likewise covers the whole row of club buttons.
		GameObject specialLock = obj("BtnSpecialLock", hud, 106, 1.5f, -4.4f, 3, 1.5f);
		specialLock.AddComponent<Renderer>();
		specialLock.AddComponent<Collider>();
		obj("ButtonBlocker", hud, 100, 1.5f, -4.4f, 15, 1.5f).AddComponent<Collider>();
		button("BtnPlayPause", hud, 106.5f, 4.4f, "SectionGameplay", "pauseGame", null, 2);
		GameObject card = obj("Scorecard", hud, 100, 3, 0);
		scorecard(card, 100);
		GameObject menu = obj("GameplayDisplay", card, 100, 3, 4.2f);
		string[] names = { "BtnResume", "BtnRetry", "BtnMulligan", "BtnHome", "BtnControls2", "BtnOptions2" };
		string[] sections = { null, "retry", "mulligan", "home", "controls2", "options2" };
		// The six buttons sit at x 93 to 103 in steps of 2, at height 3. BtnResume sends pauseGame
		// to SectionGameplay; the others send loadSection to Global with their section name.
		for (int i = 0; i < 6; i++) button(names[i], menu, 93 + 2 * i, 4.2f, i == 0 ? "SectionGameplay" : "Global", i == 0 ? "pauseGame" : "loadSection", sections[i], 1.8f, 3);
		GameObject over = obj("GameOverDisplay", card, 100, 3, 4.2f);
		sprite("EnterName", over, 100, -3);
		button("BtnGameOverRetry", over, 96, 4.2f, "Global", "loadSection", "retry", 3, 3);
		button("BtnGameOverHome", over, 100, 4.2f, "Global", "loadSection", "home", 3, 3);
	}

	static void wall(GameObject parent, float x, float z, float width, float depth)
	{
		obj("Wall", parent, x, 1, z, width, depth).AddComponent<Collider>();
	}


	static void add(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

	/// <summary>
	/// The width sets x scale and the depth sets z scale; the height is always 1, so every box
	/// spans y ± 0.5 around its position.
	/// </summary>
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
		// A clip length of 2 lets each sound end by itself after 100 frames.
		source.length = 2;
		return source;
	}

	static GameObject camera(string name, float x)
	{
		// Cameras sit at height 10 above everything they show, so the depth that
		// WorldToScreenPoint gives stays positive.
		GameObject o = obj(name, null, x, 10, 0);
		o.AddComponent<Camera>();
		return o;
	}

	/// <summary>The root tagged Section, carrying the section's script, and the menus' camera.</summary>
	static GameObject section<T>(string name, string cameraName = "Main Camera") where T : MonoBehaviour, new()
	{
		camera(cameraName, 0);
		GameObject root = obj(name, null, 0, 0, 0);
		// Scripts find the section root through this tag; PlayerCollision, for one, looks it up
		// with FindWithTag.
		root.tag = "Section";
		if (typeof(T) != typeof(MonoBehaviour)) root.AddComponent<T>();
		return root;
	}

	/// <summary>A menu: its section, a loading screen and a back button to Global.loadSection.</summary>
	static GameObject menu<T>(string name, string back) where T : MonoBehaviour, new()
	{
		GameObject root = section<T>(name);
		// Section scripts look up this LoadingScreen sprite in Start, hide it, and show it when
		// they load another section.
		sprite("LoadingScreen", root, 0, 0);
		button("BtnBack", root, -6, 4, "Global", "loadSection", back);
		return root;
	}

	static void controls(string back)
	{
		// Both control scenes use a root named SectionControlsScreen, so button targets match; the
		// scenes differ only in where BtnBack goes.
		GameObject root = menu<SectionControlsScreen>("SectionControlsScreen", back);
		sprite("SelectBox", root, 0, 0);
		button("SelectRelative", root, -3, 0, "SectionControlsScreen", "selectControls", "relative");
		button("SelectAbsolute", root, 3, 0, "SectionControlsScreen", "selectControls", "absolute");
	}

	static GameObject button(string name, GameObject parent, float x, float z, string target, string message, string value, float width = 3, float y = 1)
	{
		GameObject o = obj(name, parent, x, y, z, width, 1.5f);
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
		// Columns run from x - 6.8 to x + 6.8 in steps of 0.8. The rows hold scores at z 2, pars
		// at z 1 and bests at z 0; for the HUD at x 100, that spans 93.2 to 106.8.
		for (int i = 1; i <= 18; i++)
		{
			digit("Score" + i, parent, x - 6.8f + 0.8f * (i - 1), 2);
			digit("Par" + i, parent, x - 6.8f + 0.8f * (i - 1), 1);
			digit("Best" + i, parent, x - 6.8f + 0.8f * (i - 1), 0);
		}
		obj("TotalSpot1", parent, x + 1, 1, -1.5f);
		obj("TotalSpot2", parent, x + 0.5f, 1, -1.5f);
		GameObject total = obj("Total", parent, x, 1, -1.5f);
		// Total1, Total2 and Total3 sit at x, x + 0.5 and x + 1, the same places as Total,
		// TotalSpot2 and TotalSpot1.
		for (int i = 1; i <= 3; i++) digit("Total" + i, total, x + 0.5f * (i - 1), -1.5f);
	}

	static void digit(string name, GameObject parent, float x, float z)
	{
		sprite(name, parent, x, z).AddComponent<NumberAnimation>();
	}
}
