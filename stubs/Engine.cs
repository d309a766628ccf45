// Stand-in for the Unity engine (namespace UnityEngine): time, input, application, settings, sound,
// animation, resources and the immediate-mode GUI, whose state the host sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode { Space, R, F1 }

	// The host presses and releases keys and sets axes; a key's down and up last one frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key); }
		public static float GetAxis (string axisName) { return axes.TryGetValue(axisName, out var value) ? value : 0; }

		public static void SetKey (KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key))
				(pressed ? down : up).Add(key);
		}

		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }

		public static void ResetInputAxes ()
		{
			held.Clear();
			axes.Clear();
			EndFrame();
		}

		internal static void EndFrame ()
		{
			down.Clear();
			up.Clear();
		}
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get { return PlayerLoop.loadedLevel; } }
		public static string loadedLevelName { get { return PlayerLoop.levelNames[loadedLevel]; } }
		public static int levelCount { get { return PlayerLoop.levelNames.Length; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) { PlayerLoop.pendingLevel = index; }
	}

	public static class Screen
	{
		public static int width = 480, height = 320;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString (string key) { return prefs.TryGetValue(key, out var value) && value is string s ? s : ""; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static int GetInt (string key) { return prefs.TryGetValue(key, out var value) && value is int i ? i : 0; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear(); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public int timesPlayed;
		public void Play () { timesPlayed++; }
	}

	public class Animation : Component
	{
		public string playing;
		public void CrossFade (string animationName) { playing = animationName; }
	}

	public class Texture : Object { }

	public class GUISkin : Object { }

	// The art is missing: every texture is a blank placeholder named after its path.
	public static class Resources
	{
		public static Object Load (string path, Type systemTypeInstance) { return new Texture { name = path }; }
	}

	public static class GUI
	{
		public static GUISkin skin;

		// What the last frame drew: each label's style and text.
		public static readonly Dictionary<string, string> labels = new Dictionary<string, string>();

		public static void Label (Rect position, string text, string style) { labels[style] = text; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
