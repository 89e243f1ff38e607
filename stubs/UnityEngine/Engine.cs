// Stand-in for the Unity engine's services that the scripts call: scenes, resources, saved
// preferences, screen, input, log, random numbers, caching, and the small value types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".foodie");

		public static void LoadLevel(string Name)
		{
			foreach (Transform Root in Player.Roots.Where(R => !R.gameObject.Kept).ToList()) Object.Destroy(Root.gameObject);
			loadedLevelName = Name;
			Player.Build(Path.Combine(AppContext.BaseDirectory, "Scenes", Name + ".txt"), null);
			foreach (Transform Root in Player.Roots.ToList()) Root.gameObject.Wake();
		}
	}

	public static class Resources
	{
		public static Object Load(string Path)
		{
			string File = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", Path);
			string Name = System.IO.Path.GetFileName(Path);
			if (System.IO.File.Exists(File + ".txt")) return new TextAsset { name = Name, text = System.IO.File.ReadAllText(File + ".txt") };
			if (System.IO.File.Exists(File + ".prefab")) return Player.Build(File + ".prefab", Name);
			return null;
		}

		public static T Load<T>(string Path) where T : Object
		{
			return Load(Path) as T;
		}
	}

	// Kept as JSON in a file in persistentDataPath, read on each call, so a later run sees it.
	public static class PlayerPrefs
	{
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Read()
		{
			return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
		}

		public static string GetString(string Key, string Default)
		{
			string Value;
			return Read().TryGetValue(Key, out Value) ? Value : Default;
		}

		public static int GetInt(string Key, int Default)
		{
			// A stored non-numeric string makes int.Parse throw here. Unity keeps int and string
			// values apart and returns the default instead.
			return int.Parse(GetString(Key, Default.ToString()));
		}

		public static void SetString(string Key, string Value)
		{
			Dictionary<string, string> Saved = Read();
			Saved[Key] = Value;
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Saved));
		}

		public static void SetInt(string Key, int Value)
		{
			SetString(Key, Value.ToString());
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable fields starting at 854×480. In Unity, width and height are read-only
		/// and come from the display.
		/// </summary>
		public static int width = 854, height = 480;
	}

	public enum KeyCode { None, Escape, Menu }

	// The host sets Key for one frame.
	public static class Input
	{
		public static KeyCode Key;

		public static bool GetKeyDown(KeyCode Code) { return Key == Code; }
	}

	public static class Debug
	{
		public static void Log(object Message) { Console.WriteLine(Message); }
	}

	public static class Random
	{
		static System.Random Source = new System.Random();

		public static int Range(int Min, int Max) { return Source.Next(Min, Max); }
	}

	public static class Caching
	{
		/// <summary>
		/// Always true here, whereas Unity's Caching.ready can be false until the cache is
		/// initialised.
		/// </summary>
		public static bool ready = true;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float X, float Y, float Z) { x = X; y = Y; z = Z; }

		public static Vector3 operator *(Vector3 V, float F) { return new Vector3(V.x * F, V.y * F, V.z * F); }
		public static Vector3 operator /(Vector3 V, float F) { return new Vector3(V.x / F, V.y / F, V.z / F); }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float X, float Y) { x = X; y = Y; }

		public static implicit operator Vector3(Vector2 V) { return new Vector3(V.x, V.y, 0); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float R, float G, float B) { r = R; g = G; b = B; a = 1; }
	}
}
