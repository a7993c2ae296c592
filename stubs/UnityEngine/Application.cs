// Stand-in for Unity's application services (Application, PlayerPrefs, Time, Input, Screen, Debug,
// SystemInfo, coroutines, attributes): what the game's scripts call, doing what Unity does on an
// Android device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, PS3, XBOX360 }

	public enum SystemLanguage { English, Japanese, French, German, Chinese, Korean, Spanish, Unknown }

	public static class Application
	{
		/// <summary>
		/// The game is an Android game, so it runs on that platform unless the host says otherwise.
		/// </summary>
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

		public static string persistentDataPath { get; internal set; }

		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;

		public static string identifier { get { return "com.example.game"; } }

		public static string version { get { return "1.0"; } }

		public static int loadedLevel { get { return 0; } }

		/// <summary>
		/// The device opens the address in its browser; here it is printed.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }

		/// <summary>
		/// Writes a blank PNG of the screen's size; a relative path is taken from persistentDataPath,
		/// as on Android.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.GetFullPath(Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename));
			File.WriteAllBytes(path, Png.Blank(Screen.width, Screen.height));
			Console.WriteLine("[CaptureScreenshot] " + path);
		}

		/// <summary>
		/// The scene's objects but those kept by DontDestroyOnLoad go at the end of this frame and the
		/// host builds the level again.
		/// </summary>
		public static void LoadLevel(int index) { Host.RequestLevel(); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Stays the same on this machine across runs, as a device's id does.
		/// </summary>
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}

		public static string deviceModel { get { return "Android stand-in device"; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1080;

		public static int height { get; internal set; } = 1920;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static bool pressed;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// Kept in a file under persistentDataPath, so values survive a restart once saved.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				: new Dictionary<string, JsonElement>();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = JsonSerializer.SerializeToElement(value); }

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}

		public static void SetString(string key, string value) { values[key] = JsonSerializer.SerializeToElement(value); }

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// null waits for the next frame's update, WaitForEndOfFrame for the end of this frame; a nested
	/// IEnumerator runs to its end first.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waiting;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Due(bool endOfFrame)
		{
			if (waiting is WaitForEndOfFrame) return endOfFrame;
			return !endOfFrame && Time.frameCount > frame;
		}

		internal void Step()
		{
			while (stack.Count > 0)
			{
				if (!stack.Peek().MoveNext())
				{
					stack.Pop();
					continue;
				}
				waiting = stack.Peek().Current;
				if (waiting is IEnumerator inner)
				{
					stack.Push(inner);
					continue;
				}
				frame = Time.frameCount;
				return;
			}
			Host.Coroutines.Remove(this);
		}
	}

	/// <summary>
	/// The smallest valid PNG of a given size, all pixels black.
	/// </summary>
	internal static class Png
	{
		internal static byte[] Blank(int width, int height)
		{
			var raw = new MemoryStream();
			var row = new byte[1 + width * 3];
			for (int y = 0; y < height; y++) raw.Write(row, 0, row.Length);
			var packed = new MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Fastest, true))
			{
				raw.Position = 0;
				raw.CopyTo(z);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		internal static void BigEndian(byte[] data, int at, int value)
		{
			data[at] = (byte)(value >> 24);
			data[at + 1] = (byte)(value >> 16);
			data[at + 2] = (byte)(value >> 8);
			data[at + 3] = (byte)value;
		}

		static uint Crc(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			var length = new byte[4];
			BigEndian(length, 0, data.Length);
			png.Write(length);
			byte[] body = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			png.Write(body);
			var crc = new byte[4];
			BigEndian(crc, 0, (int)Crc(body));
			png.Write(crc);
		}
	}
}
