// Stand-in for UnityEngine.Time, Debug, Application, Screen, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return (float)(Engine.frameTime * Engine.timeScale); } }
		public static float unscaledDeltaTime { get { return (float)Engine.frameTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }
		public static int frameCount { get { return Engine.frameCount; } }
		public static float timeScale {
			get { return Engine.timeScale; }
			set { Engine.timeScale = Math.Max(0f, value); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(null, message); }
		/// <summary>
		/// The context object is ignored here, unlike Unity, which uses it to link the console
		/// message to that object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Write(null, message); }
		public static void LogFormat(string format, params object[] args) { Write(null, string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Error: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Error: ", exception); }
		static void Write(string prefix, object message)
		{
			Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.platform; } }
		public static SystemLanguage systemLanguage { get { return Engine.systemLanguage; } }
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory(Engine.persistentDataPath);
				return Engine.persistentDataPath;
			}
		}
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Always true here, while in Unity it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		public static void Quit() { Engine.quitRequested = true; }
		/// <summary>
		/// Only prints the address here, while Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here, while Unity reports the current screen or window resolution.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name)
		{
			m_Bytes = bytes;
			this.name = name;
		}

		public string text {
			get {
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (Engine.resources.TryGetValue(path, out o) && o != null) {
				if (systemTypeInstance.IsInstanceOfType(o)) return o;
				GameObject g = o as GameObject;
				if (g != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return g.GetComponent(systemTypeInstance);
				return null;
			}
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files) {
				if (f.EndsWith(".meta")) continue;
				return new TextAsset(File.ReadAllBytes(f), Path.GetFileName(path));
			}
			return null;
		}
	}
}
