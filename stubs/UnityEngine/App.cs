// Stand-in for Unity's application services: Application, Debug, PlayerPrefs, Time, Screen, Handheld, AndroidJavaObject (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { Japanese = 22 }

	public enum AndroidActivityIndicatorStyle { Small = 1 }

	public static class Application
	{
		internal static string dataPath;

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;

		public static string persistentDataPath
		{
			get {
				if (dataPath == null) {
					dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId, "persistent");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			Host.OpenedURLs.Add(url);
		}

		// Writes a blank PNG of the screen's size; a relative name lands under persistentDataPath as on a device.
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
			try {
				File.WriteAllBytes(path, tex.EncodeToPNG());
			} catch (IOException) {
				Debug.LogError("Failed to store screen shot (" + path + ")");
			}
		}
	}

	public static class Debug
	{
		static void Write(string kind, string text)
		{
			Console.WriteLine(kind + text);
			Host.Log.Add(text);
		}

		public static void Log(object message) { Write("", message == null ? "Null" : message.ToString()); }

		public static void LogWarning(object message) { Write("Warning: ", message == null ? "Null" : message.ToString()); }

		public static void LogError(object message) { Write("Error: ", message == null ? "Null" : message.ToString()); }

		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception);
			Host.Log.Add(exception.GetType().Name + ": " + exception.Message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the life of the process, unlike Unity's
		/// PlayerPrefs, which are saved to the device's storage.
		/// </summary>
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static void SetFloat(string key, float value) { prefs[key] = value; }

		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Time
	{
		internal const float step = 1f / 60f;
		internal static int frameCount;

		internal static double Now { get { return frameCount / 60.0; } }

		/// <summary>
		/// Every frame is exactly 1/60 s here, unlike Unity, where deltaTime is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime { get { return step; } }

		public static float time { get { return (float)Now; } }
	}

	public static class Screen
	{
		public static float dpi { get; internal set; } = 326;

		public static int width { get; internal set; } = 640;

		public static int height { get; internal set; } = 1136;
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

		/// <summary>
		/// StartActivityIndicator and StopActivityIndicator do nothing here, unlike Unity, which
		/// shows and hides the device's spinner.
		/// </summary>
		public static void StartActivityIndicator() { }

		public static void StopActivityIndicator() { }
	}

	// No Java runtime: every call is logged and answers the type's default.
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("AndroidJavaObject " + className);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(ReturnType);
		}

		public void Dispose() { }
	}
}
