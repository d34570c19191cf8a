// Stand-in of the Unity engine for running the game's scripts outside Unity: engine components and assets that only hold values (no drawing, sound or physics).
using System.Collections.Generic;

namespace UnityEngine
{
	#region Camera and audio
	/// <summary>
	/// A camera: keeps its settings; draws nothing.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public float depth;

		/// <summary>Old name of fieldOfView.</summary>
		public float fov
		{
			get { return fieldOfView; }
			set { fieldOfView = value; }
		}

		/// <summary>
		/// Takes the other camera's settings, and (as the engine does) its transform and layer.
		/// </summary>
		public void CopyFrom(Camera other)
		{
			if (!other)
			{
				return;
			}
			fieldOfView = other.fieldOfView;
			nearClipPlane = other.nearClipPlane;
			farClipPlane = other.farClipPlane;
			cullingMask = other.cullingMask;
			depth = other.depth;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
			gameObject.layer = other.gameObject.layer;
		}

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.s_objects)
				{
					if (go.m_tag == "MainCamera" && go.activeInHierarchy)
					{
						foreach (Component c in go.m_components)
						{
							if (c is Camera && ((Camera)c).m_enabled)
							{
								return (Camera)c;
							}
						}
					}
				}
				return null;
			}
		}

		/// <summary>Old name of main.</summary>
		public static Camera mainCamera { get { return main; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in EngineHost.s_objects)
				{
					if (go.activeInHierarchy)
					{
						foreach (Component c in go.m_components)
						{
							if (c is Camera && ((Camera)c).m_enabled)
							{
								list.Add((Camera)c);
							}
						}
					}
				}
				return list.ToArray();
			}
		}
	}

	/// <summary>
	/// The ears of the scene.
	/// </summary>
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	/// <summary>
	/// A sound source: keeps its settings and whether it is playing; makes no sound.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float time;
		// For the host: the last clip and volume given to PlayOneShot.
		public AudioClip lastOneShot;
		public float lastOneShotVolume;

		bool m_playing;
		bool m_paused;

		public bool isPlaying { get { return m_playing; } }

		public void Play()
		{
			if (!m_paused)
			{
				time = 0f;
			}
			m_playing = true;
			m_paused = false;
		}

		public void Play(ulong delay)
		{
			Play();
		}

		public void Stop()
		{
			m_playing = false;
			m_paused = false;
			time = 0f;
		}

		public void Pause()
		{
			if (m_playing)
			{
				m_paused = true;
			}
			m_playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShot = clip;
			lastOneShotVolume = volumeScale;
		}
	}

	/// <summary>
	/// A sound asset; always blank here.
	/// </summary>
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}
	#endregion

	#region Textures, materials and rendering
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// A shader, known by its name only. Find gives the same Shader for the same name.
	/// </summary>
	public class Shader : Object
	{
		static Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			Shader s;
			if (!s_shaders.TryGetValue(name, out s) || !s)
			{
				s = new Shader();
				s.name = name;
				s_shaders[name] = s;
			}
			return s;
		}

		public static void WarmupAllShaders()
		{
		}

		internal static void Reset()
		{
			s_shaders.Clear();
		}
	}

	/// <summary>
	/// A material: a shader and named properties (colours, textures, floats).
	/// </summary>
	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> m_properties = new Dictionary<string, object>();

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			m_properties = new Dictionary<string, object>(source.m_properties);
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public bool HasProperty(string propertyName)
		{
			return m_properties.ContainsKey(propertyName);
		}

		public void SetTexture(string propertyName, Texture texture) { m_properties[propertyName] = texture; }
		public void SetColor(string propertyName, Color color) { m_properties[propertyName] = color; }
		public void SetFloat(string propertyName, float value) { m_properties[propertyName] = value; }

		public Texture GetTexture(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) ? v as Texture : null;
		}

		public Color GetColor(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white;
		}

		public float GetFloat(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
		}
	}

	/// <summary>
	/// Draws nothing; holds its materials. Reading material gives this renderer its own copy first.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_materials = new Material[0];
		bool[] m_owned = new bool[0];

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set
			{
				if (m_materials.Length == 0)
				{
					m_materials = new Material[1];
					m_owned = new bool[1];
				}
				m_materials[0] = value;
				m_owned[0] = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_materials.Clone(); }
			set
			{
				m_materials = value == null ? new Material[0] : (Material[])value.Clone();
				m_owned = new bool[m_materials.Length];
			}
		}

		public Material material
		{
			get
			{
				if (m_materials.Length == 0 || (object)m_materials[0] == null)
				{
					return null;
				}
				Own(0);
				return m_materials[0];
			}
			set
			{
				sharedMaterial = value;
				m_owned[0] = true;
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_materials.Length; i++)
				{
					Own(i);
				}
				return (Material[])m_materials.Clone();
			}
			set
			{
				sharedMaterials = value;
				for (int i = 0; i < m_owned.Length; i++)
				{
					m_owned[i] = true;
				}
			}
		}

		void Own(int i)
		{
			if (!m_owned[i] && (object)m_materials[i] != null)
			{
				Material copy = new Material(m_materials[i]);
				copy.name = m_materials[i].name + " (Instance)";
				m_materials[i] = copy;
			}
			m_owned[i] = true;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public int vertexCount { get; set; }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh mesh
		{
			get
			{
				if ((object)m_mesh == null)
				{
					m_mesh = new Mesh();
				}
				return m_mesh;
			}
			set { m_mesh = value; }
		}

		public Mesh sharedMesh
		{
			get { return m_mesh; }
			set { m_mesh = value; }
		}
	}
	#endregion

	#region Physics (values only)
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class MeshCollider : Collider
	{
		public bool convex;
		public Mesh sharedMesh;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;

		public void AddForce(Vector3 force)
		{
		}
	}

	/// <summary>
	/// What OnCollisionEnter receives; a test or the host fills it.
	/// </summary>
	public class Collision
	{
		GameObject m_gameObject;
		Transform m_transform;

		public Collider collider { get; set; }
		public Rigidbody rigidbody { get; set; }
		public Vector3 relativeVelocity { get; set; }

		public GameObject gameObject
		{
			get
			{
				if ((object)m_gameObject != null)
				{
					return m_gameObject;
				}
				if ((object)collider != null)
				{
					return collider.gameObject;
				}
				return (object)rigidbody != null ? rigidbody.gameObject : null;
			}
			set { m_gameObject = value; }
		}

		public Transform transform
		{
			get
			{
				if ((object)m_transform != null)
				{
					return m_transform;
				}
				GameObject go = gameObject;
				return (object)go != null ? go.transform : null;
			}
			set { m_transform = value; }
		}
	}
	#endregion

	#region Old GUI elements
	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
	#endregion
}
