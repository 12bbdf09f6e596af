// Stand-in for the Unity engine's value types and services that the scripts call: vectors,
// colours, Mathf, Random, Debug, Input, Application, Screen, Resources and PlayerPrefs. Not the
// engine: only the members that the scripts and the host use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public Vector3 normalized {
			get {
				float fLength = (float)Math.Sqrt(x * x + y * y + z * z);
				return fLength > 1e-5f ? this * (1f / fLength) : zero;
			}
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf {
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random {
		static System.Random m_Random = new System.Random();

		public static void InitState(int seed) {
			m_Random = new System.Random(seed);
		}

		/// <summary>
		/// The upper bound is left out.
		/// </summary>
		public static int Range(int min, int max) {
			return max > min ? m_Random.Next(min, max) : min;
		}

		/// <summary>
		/// Both bounds are included.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)(m_Random.Next(0, 1000001) / 1000000.0) * (max - min);
		}
	}

	public static class Debug {
		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception) {
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public static class Input {
		internal static KeyCode m_Up;

		public static bool GetKeyUp(KeyCode key) {
			return key != KeyCode.None && m_Up == key;
		}
	}

	public enum SystemLanguage {
		English = 10,
		Korean = 23,
		Unknown = 43
	}

	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>
		/// Set once Quit is called: the host ends then.
		/// </summary>
		public static bool isQuitting;

		/// <summary>
		/// Any culture other than English or Korean gives Unknown here, while Unity reports the
		/// device's own language.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				switch(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
					case "en": return SystemLanguage.English;
					case "ko": return SystemLanguage.Korean;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// Only prints the address to the console; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		/// <summary>
		/// Only raises isQuitting, so whatever called it runs on until the host checks the flag; in
		/// Unity the player itself closes.
		/// </summary>
		public static void Quit() {
			isQuitting = true;
		}
	}

	public static class Screen {
		public static int sleepTimeout;
		/// <summary>
		/// A fixed height, not the device's screen height as in Unity.
		/// </summary>
		public static int height = 1280;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Reads the game's Resources folder beside the program, the extension left off as in Unity: an
	/// image is a Sprite named after its path, any other file a TextAsset.
	/// </summary>
	public static class Resources {
		static Dictionary<string, Object> m_dicCache = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object obj;
			if(m_dicCache.TryGetValue(path, out obj)) return obj;
			string sDir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] arFile = Directory.Exists(sDir) ? Directory.GetFiles(sDir, Path.GetFileName(path) + ".*") : new string[0];
			if(arFile.Length < 1) return null;
			if(arFile[0].EndsWith(".png")) obj = new Sprite { name = path };
			else obj = new TextAsset { name = path, text = File.ReadAllText(arFile[0]) };
			m_dicCache[path] = obj;
			return obj;
		}

		public static Object Load(string path, Type systemTypeInstance) {
			Object obj = Load(path);
			return systemTypeInstance.IsInstanceOfType(obj) ? obj : null;
		}
	}

	/// <summary>
	/// Kept in a file, one KEY=VALUE a line, written at each change so that progress outlives the
	/// process. The host names the file with Open.
	/// </summary>
	public static class PlayerPrefs {
		static string m_sPath;
		static Dictionary<string, string> m_dicPref = new Dictionary<string, string>();

		public static void Open(string sPath) {
			m_sPath = sPath;
			m_dicPref.Clear();
			if(!File.Exists(sPath)) return;
			foreach(string sLine in File.ReadAllLines(sPath)) {
				int nAt = sLine.IndexOf('=');
				if(nAt > 0) m_dicPref[sLine.Substring(0, nAt)] = sLine.Substring(nAt + 1);
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string sValue;
			int nValue;
			return m_dicPref.TryGetValue(key, out sValue) && int.TryParse(sValue, out nValue) ? nValue : defaultValue;
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue = "") {
			string sValue;
			return m_dicPref.TryGetValue(key, out sValue) ? sValue : defaultValue;
		}

		/// <summary>
		/// The whole file is rewritten at every set, where Unity writes to disk on PlayerPrefs.Save
		/// or on quitting.
		/// </summary>
		public static void SetString(string key, string value) {
			m_dicPref[key] = value;
			if(m_sPath == null) return;
			List<string> listLine = new List<string>();
			foreach(KeyValuePair<string, string> pair in m_dicPref) listLine.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(m_sPath, listLine);
		}
	}
}
