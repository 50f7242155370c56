// Stand-in for the Unity engine: PlayerPrefs, a real int/float/string store kept as JSON in the file named by the
// environment variable UNITY_PLAYERPREFS (else PlayerPrefs.json in the current directory): read on first use,
// written by Save(). Reload() (for tests) forgets what is in memory and reads the file again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string path { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json"; } }

		static Store data
		{
			get
			{
				if (store == null)
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				return store;
			}
		}

		public static void Reload() { store = null; }

		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(data)); }

		public static bool HasKey(string key) { return data.ints.ContainsKey(key) || data.floats.ContainsKey(key) || data.strings.ContainsKey(key); }

		public static void DeleteKey(string key) { data.ints.Remove(key); data.floats.Remove(key); data.strings.Remove(key); }

		public static void DeleteAll() { store = new Store(); }

		public static void SetInt(string key, int value) { DeleteKey(key); data.ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); data.floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); data.strings[key] = value; }

		public static int GetInt(string key, int defaultValue = 0) { int v; return data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return data.strings.TryGetValue(key, out v) ? v : defaultValue; }
	}
}
