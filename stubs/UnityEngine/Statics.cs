// Stand-in for the Unity 4 engine's static services (Application, Time, Input, Debug, PlayerPrefs,
// QualitySettings, RenderSettings, Resources, GUI, Physics), its attributes and its enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 52 }
	public enum Space { World, Self }
	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android }
	public enum LightShadows { None, Hard, Soft }
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return Host.Platform; } }
		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(index.ToString()); }
		/// <summary>Printed to the log (standard error) and recorded, not opened.</summary>
		public static void OpenURL(string url) { Host.Urls.Add(url); Console.Error.WriteLine("OpenURL " + url); }
		/// <summary>Printed and recorded, not carried out.</summary>
		public static void Quit() { Host.Quits++; Console.Error.WriteLine("Application.Quit"); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; } = 0.02f;
		public static float timeScale { get; internal set; } = 1;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKey(string name) { return Host.Keys.Contains(name); }
		public static Touch[] touches { get { return Host.Touches.ToArray(); } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Host.Log.Add(text);
			Console.Error.WriteLine(text);
		}
	}

	/// <summary>
	/// Typed values kept in a text file, so that they last from one run to the next. The file is
	/// $PLAYERPREFS_FILE, else ~/.config/unity-standin/playerprefs.txt. Each set writes it.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				if (!string.IsNullOrEmpty(path)) return path;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity-standin", "playerprefs.txt");
			}
		}
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Uri.UnescapeDataString(p[1]);
					if (p[0] == "i") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
					else if (p[0] == "f") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
					else values[key] = Uri.UnescapeDataString(p[2]);
				}
				return values;
			}
		}
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, Values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				(kv.Value is string ? Uri.EscapeDataString((string)kv.Value) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static class QualitySettings
	{
		internal static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);
	}

	public static class Resources
	{
		/// <summary>What the host registered under that path, or null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
		public static Object Load(string path)
		{
			Object asset;
			return Host.assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>Recorded with the colour, for the host to read and print.</summary>
		public static void Label(Rect position, string text) { Host.GuiLabels.Add(new KeyValuePair<string, Color>(text, color)); }
	}

	public static class Physics
	{
		/// <summary>Every layer but Ignore Raycast (layer 2).</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>The stand-in has no colliders, so nothing is hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
