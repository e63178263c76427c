// Stand-in for the Unity engine (UnityEngine): application, scene loading, PlayerPrefs, logging,
// resources and GUI labels. PlayerPrefs live in memory and Save writes them to the file the host
// named in Host.Reset; there are no art or sound files, so Resources.Load finds nothing.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel { get { return Host.sceneIndex; } }

		public static NetworkReachability internetReachability { get { return Host.internetReachability; } }

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Host.RequestLoad(index);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.log.Add(line);
			if (Host.echo) {
				System.Console.WriteLine(line);
			}
		}

		public static void LogError(object message)
		{
			Host.errors.Add(message == null ? "Null" : message.ToString());
			Log("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		class Stored
		{
			public Dictionary<string, int> ints { get; set; }
			public Dictionary<string, string> strings { get; set; }
		}

		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, string> strings = new Dictionary<string, string>();

		/// <summary>Reads what Save last wrote to the file, or starts empty.</summary>
		internal static void Load(string path)
		{
			ints = new Dictionary<string, int>();
			strings = new Dictionary<string, string>();
			if (path != null && File.Exists(path)) {
				Stored stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(path));
				ints = stored.ints ?? ints;
				strings = stored.strings ?? strings;
			}
		}

		public static void Save()
		{
			if (Host.prefsPath != null) {
				Stored stored = new Stored();
				stored.ints = ints;
				stored.strings = strings;
				File.WriteAllText(Host.prefsPath, JsonSerializer.Serialize(stored));
			}
		}

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key) || strings.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			strings.Remove(key);
			ints[key] = value;
		}

		public static string GetString(string key)
		{
			string value;
			return strings.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			ints.Remove(key);
			strings[key] = value;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return null; }
		public static Object Load(string path, System.Type systemTypeInstance) { return null; }
	}

	public class GUIStyle
	{
		public int fontSize;

		internal GUIStyle Copy() { return (GUIStyle)MemberwiseClone(); }
	}

	public static class GUI
	{
		/// <summary>Kept for the host in Host.labels until the next frame's OnGUI.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Host.DrawnLabel label = new Host.DrawnLabel();
			label.position = position;
			label.text = text;
			label.fontSize = style.fontSize;
			Host.labels.Add(label);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			return sprite;
		}
	}

	/// <summary>Holds an image's bytes and its size, read from a PNG header.</summary>
	public class Texture2D : Object
	{
		public int width;
		public int height;
		public byte[] bytes = new byte[0];

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes the image; data that is not a PNG gives the engine's 8x8 stand-in.</summary>
		internal void LoadImage(byte[] data)
		{
			bytes = data;
			bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			width = png ? BigEndian(data, 16) : 8;
			height = png ? BigEndian(data, 20) : 8;
		}

		static int BigEndian(byte[] data, int at)
		{
			return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
		}
	}

	public class Material : Object { }
	public class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame; an unknown index logs an error and loads nothing.</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Host.RequestLoad(sceneBuildIndex);
		}

		public static void LoadScene(string sceneName)
		{
			Host.RequestLoad(sceneName);
		}

		public static Scene GetActiveScene()
		{
			Scene scene = new Scene();
			scene.name = Host.sceneName;
			scene.buildIndex = Host.sceneIndex;
			return scene;
		}
	}
}
