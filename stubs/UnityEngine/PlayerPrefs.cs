// Stand-in for Unity's PlayerPrefs (engine not available here): kept in <DataFolder>/PlayerPrefs.json, saved on every change.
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
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath { get { return Path.Combine(Host.DataFolder, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (store == null) Reload();
				return store;
			}
		}

		internal static void Reload()
		{
			store = null;
			try
			{
				if (File.Exists(FilePath)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath));
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + FilePath + ": " + e.Message); }
			if (store == null) store = new Store();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Host.DataFolder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		static void Remove(string key)
		{
			Data.ints.Remove(key);
			Data.strings.Remove(key);
		}

		/// <summary>
		/// The file is written at once, while Unity keeps changes in memory until Save or the
		/// player quits.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; Save(); }

		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
	}
}
