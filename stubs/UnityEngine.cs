// Stand-in for the rest of the Unity engine's API that the scripts call, not the engine: time, input,
// application, PlayerPrefs in a plain text file, camera, materials, sky, sound and the inspector
// attributes. Sound and art are blank: a clip has a name and a length, and playing it is logged.
// Written for this project from what its scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();

		public static float Range (float min, float max) => min + (float)source.NextDouble () * (max - min);

		public static int Range (int min, int max) => source.Next (min, max);
	}

	public static class Debug
	{
		public static void Log (object message) => Engine.log.Add (message.ToString ());
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => key == KeyCode.Escape && Engine.backPressed;
	}

	public static class Application
	{
		public static string bundleIdentifier;

		public static void LoadLevel (int index) => Engine.levelToLoad = index;

		public static float GetStreamProgressForLevel (int index) => Engine.scenes.ContainsKey (index) ? 1f : 0f;

		/// <summary>
		/// Saves PlayerPrefs, as the engine does on quitting, and ends the run.
		/// </summary>
		public static void Quit ()
		{
			PlayerPrefs.Save ();
			Engine.log.Add ("quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url) => Engine.log.Add ("opened " + url);
	}

	/// <summary>
	/// Int values kept in a plain text file of key=value lines, read by open and written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
		static string file;

		public static void open (string path)
		{
			file = path;
			values.Clear ();
			if (File.Exists (path)) {
				foreach (string line in File.ReadAllLines (path)) {
					int i = line.LastIndexOf ('=');
					values [line.Substring (0, i)] = int.Parse (line.Substring (i + 1));
				}
			}
		}

		public static int GetInt (string key) => values.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) => values [key] = value;

		public static bool HasKey (string key) => values.ContainsKey (key);

		public static void Save ()
		{
			if (file != null) {
				File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () => "(" + x + ", " + y + ", " + z + ")";
	}

	public class Camera : Behaviour
	{
		public static Camera main => FindObjectsOfType<Camera> ().FirstOrDefault ();
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// Plays its clip for the clip's length in real time; nothing plays while it is disabled.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float playedAt = float.NegativeInfinity;

		public bool isPlaying => isActiveAndEnabled && clip != null && Engine.realTime - playedAt < clip.length;

		public void Play ()
		{
			if (isActiveAndEnabled && clip != null) {
				playedAt = Engine.realTime;
				Engine.log.Add ("sound " + clip.name);
			}
		}

		public void Stop () => playedAt = float.NegativeInfinity;

		void OnDisable () => Stop ();
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent)
		{
		}
	}
}
