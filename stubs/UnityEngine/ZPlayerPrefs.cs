// Stand-in for the secure player-prefs asset: it encrypts nothing. Every value is kept as plain text in
// prefs.json in Application.persistentDataPath, so values last from one start to the next.
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

public static class ZPlayerPrefs
{
	static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

	static Dictionary<string, string> load()
	{
		return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
	}

	public static void Initialize(string password, string salt) { }

	public static byte[] GetSalt() { return RandomNumberGenerator.GetBytes(16); }

	public static bool HasKey(string key) { return load().ContainsKey(key); }

	public static string GetString(string key)
	{
		string value;
		return load().TryGetValue(key, out value) ? value : "";
	}

	public static int GetInt(string key)
	{
		int value;
		return int.TryParse(GetString(key), out value) ? value : 0;
	}

	public static void SetString(string key, string value)
	{
		var prefs = load();
		prefs[key] = value;
		File.WriteAllText(file, JsonSerializer.Serialize(prefs));
	}

	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
}
