// Stand-in for Unity's runtime services (UnityEngine): time, input, screen, the log, scene loading,
// PlayerPrefs kept in a JSON file, Resources read from the prefab files and WWW over HttpClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// A constant here, where Unity's Time.fixedDeltaTime is a property that can be set.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
		public const float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { Space, DownArrow, RightArrow, LeftArrow, A, D, W, Z, Alpha4 }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		static Touch[] pendingTouches = new Touch[0];
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Always zero in this stub, where Unity reports the device accelerometer.
		/// </summary>
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>The host's key command: the key goes down or up before the next frame.</summary>
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown) pendingDown.Add(key); else pendingUp.Add(key);
		}
		/// <summary>The host's touches for the next frame.</summary>
		public static void SetTouches(params Touch[] next) { pendingTouches = next; }

		internal static void BeginFrame()
		{
			down = pendingDown; up = pendingUp; touches = pendingTouches;
			pendingDown = new HashSet<KeyCode>(); pendingUp = new HashSet<KeyCode>(); pendingTouches = new Touch[0];
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); touches = new Touch[0]; }
		internal static void Clear() { BeginFrame(); EndFrame(); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		/// <summary>
		/// Only the width is kept: the height and fullscreen flag are ignored, where Unity applies
		/// all three.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
		public static void LogError(object message) { Engine.Print("log error: " + message); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("open url: " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;

		static Dictionary<string, object> Values { get { if (values == null) Reload(); return values; } }

		internal static void Reload()
		{
			path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "prefs.json");
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
						: p.Value.GetRawText().Contains(".") ? (object)p.Value.GetSingle() : p.Value.GetInt32();
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			var sb = new StringBuilder("{\n");
			sb.Append(string.Join(",\n", values.Select(p => "  " + JsonSerializer.Serialize(p.Key) + ": " + (p.Value is float f
				? f.ToString("0.0######", CultureInfo.InvariantCulture) : JsonSerializer.Serialize(p.Value)))));
			// Rewrites the whole file on every set, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllText(path, sb.Append("\n}\n").ToString());
		}

		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		/// <summary>Every saved key and value, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return Values.OrderBy(p => p.Key, StringComparer.Ordinal); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string name) { return Load(name, null); }
		public static T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }

		internal static void Unload() { loaded.Clear(); }

		internal static Object Load(string name, Type type)
		{
			string key = name + ":" + type;
			if (loaded.TryGetValue(key, out Object found)) return found;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", name);
			Object asset = null;
			// Any name gives a new Material without checking for a file, where Unity returns null
			// for a resource that is missing.
			if (type == typeof(Material)) asset = new Material { name = name };
			else if ((type == null || type == typeof(GameObject)) && File.Exists(file + ".prefab"))
			{
				loaded[key] = asset = Prefabs.Load(File.ReadAllText(file + ".prefab"));
				Prefabs.Resolve();
			}
			else if ((type == null || type == typeof(TextAsset)) && File.Exists(file + ".txt")) asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
			else if (File.Exists(file + ".png"))
			{
				var texture = new Texture2D(0, 0, TextureFormat.ARGB32, false) { name = Path.GetFileName(name) };
				texture.Read(File.ReadAllBytes(file + ".png"));
				asset = type == typeof(Sprite) ? new Sprite { name = texture.name } : (Object)texture;
			}
			else if (File.Exists(file + ".wav")) asset = new AudioClip { name = Path.GetFileName(name) };
			return loaded[key] = asset;
		}
	}

	/// <summary>A real HTTP GET through HttpClient (which honours the http_proxy setting), done when constructed.</summary>
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public int size { get { return bytes.Length; } }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				// The request blocks here, inside the constructor, and any failure just leaves
				// bytes empty; Unity's WWW runs in the background and reports failures through its
				// error property.
				HttpResponseMessage response = client.GetAsync(url).Result;
				if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().Result;
			}
			catch (Exception) { }
		}

		public void LoadImageIntoTexture(Texture2D texture) { texture.Read(bytes); }
	}
}
