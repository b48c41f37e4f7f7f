// Stand-in for the Anti-Cheat Toolkit's obscured prefs and ints. Values are stored through
// PlayerPrefs as plain values, under keys of their own ("ObscuredPrefs." + key): nothing is obscured.
using UnityEngine;

namespace CodeStage.AntiCheat
{
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		readonly int value;
		ObscuredInt(int value) { this.value = value; }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.value; }
	}

	public static class ObscuredPrefs
	{
		const string Prefix = "ObscuredPrefs.";
		public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(Prefix + key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Prefix + key, value); }
		public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(Prefix + key, defaultValue); }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(Prefix + key, value); }
		public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(Prefix + key, defaultValue); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(Prefix + key, value); }
		public static bool GetBool(string key, bool defaultValue) { return GetInt(key, defaultValue ? 1 : 0) == 1; }
		public static void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }
		/// <summary>Deletes the saved prefs, as the store they live in is one.</summary>
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
		public static void Save() { PlayerPrefs.Save(); }
	}
}
