// Stand-in for the Unity engine's Application, Resources and PlayerPrefs, which can't be had here.
// Scenes are not written: the host builds each scene's objects when levelLoaded tells it the name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = string.Empty;

		/// <summary>For the host: the scene of that name has loaded, so its objects are due.</summary>
		public static event Action<string> levelLoaded;

		/// <summary>Destroys every object that DontDestroyOnLoad doesn't keep, with its children.</summary>
		public static void LoadLevel(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				Debug.Log("Scene '' couldn't be loaded");
				return;
			}
			foreach (GameObject obj in GameObject.live.ToArray())
			{
				if (obj && !obj.keptOnLoad && obj.transform.parent == null)
				{
					Object.Destroy(obj);
				}
			}
			loadedLevelName = name;
			if (levelLoaded != null)
			{
				levelLoaded(name);
			}
		}

		public static void LoadLevelAsync(string name)
		{
			LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	/// <summary>
	/// The asset database: a prefab named by its path, tagged with the path less its trailing
	/// digits, carrying the game's MonoBehaviour of that tag's name where one exists.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab = new GameObject(path, false);
			prefab.tag = path.TrimEnd("0123456789".ToCharArray());
			Type script = AppDomain.CurrentDomain.GetAssemblies()
				.Select(assembly => assembly.GetType(prefab.tag))
				.FirstOrDefault(type => type != null && type.IsSubclassOf(typeof(MonoBehaviour)));
			if (script != null)
			{
				prefab.AddComponent(script);
			}
			return prefab;
		}

		public static Object Load(string path, Type type)
		{
			return new GameObject(path, false).AddComponent(type);
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>
	/// Kept in the file at path, one entry a line, so progress stays from one run to the next as on
	/// a device; a null path keeps them in memory only.
	/// </summary>
	public static class PlayerPrefs
	{
		static string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> entries;

		public static string path
		{
			get { return filePath; }
			set { filePath = value; entries = null; }
		}

		static Dictionary<string, object> Entries
		{
			get
			{
				if (entries == null)
				{
					entries = new Dictionary<string, object>();
					if (filePath != null && File.Exists(filePath))
					{
						foreach (string line in File.ReadAllLines(filePath))
						{
							string[] fields = line.Split(' ');
							string value = Uri.UnescapeDataString(fields[2]);
							entries[Uri.UnescapeDataString(fields[1])] = fields[0] == "i" ? (object)int.Parse(value) : value;
						}
					}
				}
				return entries;
			}
		}

		public static int GetInt(string key)
		{
			object value;
			return Entries.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Entries[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return Entries.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Entries[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Entries.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Entries.Clear();
		}

		public static void Save()
		{
			if (filePath != null)
			{
				File.WriteAllLines(filePath, Entries.Select(entry => (entry.Value is int ? "i " : "s ")
					+ Uri.EscapeDataString(entry.Key) + " " + Uri.EscapeDataString(entry.Value.ToString())));
			}
		}
	}
}
