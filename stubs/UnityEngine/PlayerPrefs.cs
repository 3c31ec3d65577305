// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json in the working folder. No part of the game.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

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

		const string FileName = "PlayerPrefs.json";
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			WriteIndented = true,
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
		};
		static Store store;

		// Loaded on first use.
		static Store S
		{
			get
			{
				if (store == null) {
					try {
						if (File.Exists(FileName))
							store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName), options);
					} catch (JsonException) {
					}
					store ??= new Store();
				}
				return store;
			}
		}

		static void Remove(string key)
		{
			S.ints.Remove(key);
			S.floats.Remove(key);
			S.strings.Remove(key);
		}

		public static int GetInt(string key) { return S.ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; }

		public static float GetFloat(string key) { return S.floats.TryGetValue(key, out float v) ? v : 0f; }
		public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; }

		public static string GetString(string key) { return S.strings.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; }

		public static bool HasKey(string key)
		{
			return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
		}

		/// <summary>
		/// Only this call writes the file; Unity also writes preferences when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllText(FileName, JsonSerializer.Serialize(S, options));
		}
	}
}
