// Stand-in of the Unity engine for running the game's scripts outside Unity: Resources, TextAsset, AssetBundle and WWW (local files only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Loads assets from the folder EngineHost.ResourcesPath. Nothing is cached.
	/// "X.prefab" gives a GameObject asset built from prefab text, "X.txt"/"X.bytes" a TextAsset,
	/// any other "X.*" a blank AudioClip or Texture2D.
	/// </summary>
	public static class Resources
	{
		static readonly string[] AUDIO_EXTENSIONS = { ".wav", ".ogg", ".mp3" };

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			Type wanted = systemTypeInstance == typeof(Object) ? null : systemTypeInstance;
			string dirPart = Path.GetDirectoryName(path.Replace('\\', '/'));
			string baseName = Path.GetFileName(path);
			string dir = FindDirectory(EngineHost.ResourcesPath, dirPart);
			if (dir == null)
			{
				return null;
			}
			foreach (string file in Candidates(dir, baseName))
			{
				Object asset = LoadFile(file, wanted);
				if ((object)asset != null)
				{
					return asset;
				}
			}
			return null;
		}

		#region Files
		// Walks the folders of the path, ignoring case as the engine does.
		static string FindDirectory(string root, string relative)
		{
			if (!Directory.Exists(root))
			{
				return null;
			}
			string current = root;
			if (string.IsNullOrEmpty(relative))
			{
				return current;
			}
			foreach (string part in relative.Split('/', '\\'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				string exact = Path.Combine(current, part);
				if (Directory.Exists(exact))
				{
					current = exact;
					continue;
				}
				string found = null;
				foreach (string d in Directory.GetDirectories(current))
				{
					if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase))
					{
						found = d;
						break;
					}
				}
				if (found == null)
				{
					return null;
				}
				current = found;
			}
			return current;
		}

		// Files named baseName.<ext>: prefab first, then text, then the rest by name.
		static List<string> Candidates(string dir, string baseName)
		{
			List<string> found = new List<string>();
			foreach (string f in Directory.GetFiles(dir))
			{
				if (string.Equals(Path.GetFileNameWithoutExtension(f), baseName, StringComparison.OrdinalIgnoreCase) && Path.GetExtension(f).Length > 0)
				{
					found.Add(f);
				}
			}
			found.Sort((a, b) =>
			{
				int ra = Rank(a), rb = Rank(b);
				return ra != rb ? ra.CompareTo(rb) : string.CompareOrdinal(a, b);
			});
			return found;
		}

		static int Rank(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".prefab")
			{
				return 0;
			}
			if (ext == ".txt" || ext == ".bytes")
			{
				return 1;
			}
			return 2;
		}

		static Object LoadFile(string file, Type wanted)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(file);
			if (ext == ".prefab")
			{
				bool component = wanted != null && typeof(Component).IsAssignableFrom(wanted);
				if (wanted != null && !component && !wanted.IsAssignableFrom(typeof(GameObject)))
				{
					return null;
				}
				GameObject root = PrefabText.Build(File.ReadAllText(file), name);
				return component ? root.GetComponent(wanted) : root;
			}
			if (ext == ".txt" || ext == ".bytes")
			{
				if (wanted != null && !wanted.IsAssignableFrom(typeof(TextAsset)))
				{
					return null;
				}
				TextAsset text = new TextAsset(File.ReadAllBytes(file));
				text.name = name;
				return text;
			}
			bool audio = wanted == typeof(AudioClip) || (wanted == null && Array.IndexOf(AUDIO_EXTENSIONS, ext) >= 0);
			Object asset;
			if (audio)
			{
				asset = new AudioClip();
			}
			else
			{
				asset = new Texture2D();
			}
			if (wanted != null && !wanted.IsInstanceOfType(asset))
			{
				return null;
			}
			asset.name = name;
			return asset;
		}
		#endregion
	}

	/// <summary>
	/// Builds GameObject assets from prefab text: one line per object, its path below the root
	/// ("." for the root), then component names, "tag=NAME", "pos=X,Y,Z" (local position) and
	/// "inactive". Blank lines and lines
	/// starting with '#' are skipped.
	/// </summary>
	internal static class PrefabText
	{
		internal static GameObject Build(string text, string rootName)
		{
			EngineHost.s_assetDepth++;
			try
			{
				GameObject root = new GameObject(rootName);
				foreach (string raw in text.Split('\n'))
				{
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#"))
					{
						continue;
					}
					string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					GameObject target = words[0] == "." ? root : FindOrCreate(root, words[0]);
					for (int i = 1; i < words.Length; i++)
					{
						string w = words[i];
						if (w.StartsWith("tag="))
						{
							target.tag = w.Substring(4);
						}
						else if (w.StartsWith("pos="))
						{
							string[] xyz = w.Substring(4).Split(',');
							target.transform.localPosition = new Vector3(float.Parse(xyz[0], System.Globalization.CultureInfo.InvariantCulture),
								float.Parse(xyz[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xyz[2], System.Globalization.CultureInfo.InvariantCulture));
						}
						else if (w == "inactive")
						{
							target.m_activeSelf = false;
						}
						else
						{
							target.AddComponent(w);
						}
					}
				}
				return root;
			}
			finally
			{
				EngineHost.s_assetDepth--;
			}
		}

		static GameObject FindOrCreate(GameObject root, string path)
		{
			Transform current = root.transform;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0 || part == ".")
				{
					continue;
				}
				Transform next = current.Find(part);
				if ((object)next == null)
				{
					GameObject made = new GameObject(part);
					made.transform.SetParent(current, false);
					next = made.transform;
				}
				current = next;
			}
			return current.gameObject;
		}
	}

	/// <summary>
	/// A text or binary file asset.
	/// </summary>
	public class TextAsset : Object
	{
		byte[] m_bytes;

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// A bundle file holding prefab text; its main asset is the GameObject built from it.
	/// </summary>
	public class AssetBundle : Object
	{
		Object m_mainAsset;

		public Object mainAsset { get { return m_mainAsset; } }

		public static AssetBundle CreateFromFile(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return null;
			}
			return FromText(File.ReadAllText(path), Path.GetFileNameWithoutExtension(path));
		}

		internal static AssetBundle FromText(string text, string name)
		{
			AssetBundle bundle = new AssetBundle();
			bundle.name = name;
			bundle.m_mainAsset = PrefabText.Build(text, name);
			return bundle;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && (object)m_mainAsset != null)
			{
				m_mainAsset.m_destroyed = true;
			}
			m_mainAsset = null;
		}
	}

	/// <summary>
	/// A download that only reads local files ("file://" URLs or plain paths). It is done from the
	/// frame after it was made; nothing goes to the network.
	/// </summary>
	public class WWW : IDisposable
	{
		readonly string m_url;
		readonly int m_frame;
		byte[] m_bytes;
		string m_error;
		AssetBundle m_bundle;
		string m_name;

		public WWW(string url)
		{
			m_url = url;
			m_frame = Time.frameCount;
			string path = LocalPath(url);
			if (path != null && File.Exists(path))
			{
				m_bytes = File.ReadAllBytes(path);
				m_name = Path.GetFileNameWithoutExtension(path);
			}
			else
			{
				m_error = "not found";
			}
		}

		static string LocalPath(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return null;
			}
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				return Uri.UnescapeDataString(url.Substring(7));
			}
			if (url.Contains("://"))
			{
				return null;
			}
			return url;
		}

		public bool isDone { get { return Time.frameCount > m_frame; } }

		public AssetBundle assetBundle
		{
			get
			{
				if ((object)m_bundle == null && m_bytes != null)
				{
					m_bundle = AssetBundle.FromText(Encoding.UTF8.GetString(m_bytes), m_name);
				}
				return m_bundle;
			}
		}

		public void Dispose()
		{
			m_bytes = null;
			m_bundle = null;
		}
	}
}
