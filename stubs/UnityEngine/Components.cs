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
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float minDistance = 1f;
		public float time;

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
	}

	/// <summary>
	/// A sound asset; always blank here.
	/// </summary>
	public class AudioClip : Object
	{
	}
	#endregion

	#region Textures, materials and rendering
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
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

		public bool HasProperty(string propertyName)
		{
			return m_properties.ContainsKey(propertyName);
		}

		public void SetTexture(string propertyName, Texture texture) { m_properties[propertyName] = texture; }
		public void SetColor(string propertyName, Color color) { m_properties[propertyName] = color; }

		public Texture GetTexture(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) ? v as Texture : null;
		}
	}

	/// <summary>
	/// Draws nothing; holds its materials. Reading material gives this renderer its own copy first.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_materials = new Material[0];

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set
			{
				if (m_materials.Length == 0)
				{
					m_materials = new Material[1];
				}
				m_materials[0] = value;
			}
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
	}
	#endregion

	#region Physics (values only)
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	/// <summary>
	/// What OnCollisionEnter receives; a test or the host fills it.
	/// </summary>
	public class Collision
	{
		GameObject m_gameObject;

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
	}
	#endregion

	#region Old GUI elements
	public class GUIText : Behaviour
	{
	}
	#endregion
}
