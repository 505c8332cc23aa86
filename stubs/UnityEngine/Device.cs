// Stand-in for the Unity engine (UnityEngine): the device side the scripts read (input, screen, time,
// application, the iPhone settings and keyboard, GUI text), set by the host instead of a phone.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Return }
	public enum RuntimePlatform { IPhonePlayer, Android, OSXPlayer }
	public enum iPhoneScreenOrientation { LandscapeLeft }
	public enum iPhoneKeyboardType { Default }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		/// <summary>Host-facing: the keys pressed in this frame.</summary>
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>As on the phone, the first touch stands in for the mouse.</summary>
		public static bool GetMouseButton(int button) { return touchCount > 0; }
		public static Vector3 mousePosition { get { return touchCount > 0 ? touches[0].position : new Vector2(); } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static int frameCount;
		public static float time;
		public static float timeSinceLevelLoad;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel;
		public static bool isLoadingLevel;
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;

		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			int index = Engine.scenes.FindIndex(s => s.Key == name);
			if (index < 0) Engine.Log("error: Level '" + name + "' is not in the scene list");
			else LoadLevel(index);
		}

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
			isLoadingLevel = true;
		}
	}

	public static class iPhoneSettings
	{
		public static iPhoneScreenOrientation screenOrientation;
		public static bool screenCanDarken;
	}

	/// <summary>The on-screen keyboard: the host types into the open one and closes it.</summary>
	public class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight, hideInput;
		/// <summary>Host-facing: the keyboard last opened.</summary>
		public static iPhoneKeyboard current;
		public string text;
		public bool active = true;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			return current = new iPhoneKeyboard { text = text };
		}
	}

	public class GUISkin
	{
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		/// <summary>Host-facing: text typed since the last text field took it.</summary>
		public static string typed = "";

		public static void Label(Rect position, string text) { }
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }

		public static string TextField(Rect position, string text, int maxLength)
		{
			text += typed;
			typed = "";
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}
}
