// Stand-in for the Unity engine (not the engine): the player's platform, its saved preferences
// and file loading. The game is made for the Windows desktop player, so that is what it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, Android }
	public enum OperatingSystemFamily { Windows }

	public static class SystemInfo
	{
		public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Windows; } }
	}

	public static class Application
	{
		// The folder that holds StreamingAssets/: beside the build output.
		public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static bool quitRequested;

		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	// Kept in a file: PLAYERPREFS_FILE, else player.prefs.json in the working folder.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> prefs;

		public static string Path
		{
			get { return path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "player.prefs.json"; }
			set { path = value; prefs = null; }
		}

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
		public static string GetString(string key) { return Prefs.TryGetValue(key, out string v) ? v : string.Empty; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllText(Path, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}

	// Reads a file:// URL at once; a yielded WWW resumes on the next frame.
	public class WWW
	{
		public string text = string.Empty;
		public string error;

		public WWW(string url)
		{
			string file = url.StartsWith("file://") ? url.Substring(7) : url;
			try { text = File.ReadAllText(file); }
			catch (Exception e) { error = e.Message; }
		}
	}
}
