// Stand-in for the Unity engine: time, screen, input, application, prefs, log, camera, rendering,
// audio, animation and art. Art is a blank placeholder that holds its values; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;
		internal static float s_FixedTime;
		internal static float s_DeltaTime = Engine.FRAME_TIME;
		internal static int s_FrameCount;
		internal static bool s_InFixed;

		public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return s_DeltaTime; } }
		/// <summary>
		/// Fixed at 0.02 and read-only here; in Unity 0.02 is only the default and the value can be
		/// set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float fixedTime { get { return s_FixedTime; } }
		public static float realtimeSinceStartup { get { return s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, whereas Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Ukrainian = 37,
		Unknown = 42
	}

	public enum LogType
	{
		Error = 0,
		Log = 3
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static string s_LoadedLevelName = string.Empty;

		public static int targetFrameRate { get; set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		// The device's language, as the Linux player takes it from LANG.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				switch (lang.Length >= 2 ? lang.Substring(0, 2).ToLowerInvariant() : lang)
				{
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					case "uk": return SystemLanguage.Ukrainian;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.QueueLoad(name, true); }

		public static void Quit() { Engine.quitRequested = true; }

		internal static void Log(string message, LogType type)
		{
			Debug.writer.WriteLine("log: " + message);
			if (logMessageReceived != null)
			{
				// The stack trace is always passed as empty, whereas Unity supplies one.
				logMessageReceived(message, string.Empty, type);
			}
		}
	}

	public static class Debug
	{
		// Where the log lines go; the host may point it elsewhere.
		public static TextWriter writer = Console.Out;

		public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Log); }
		public static void LogError(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Error); }
	}

	// Kept in memory; the host may keep them in a file, as Unity's Linux player does under ~/.config.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();
		static string s_Path;

		public static void UseFile(string path)
		{
			s_Path = path;
			s_Values.Clear();
			if (File.Exists(path))
			{
				foreach (KeyValuePair<string, string> pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
				{
					s_Values[pair.Key] = pair.Value;
				}
			}
		}

		public static void Save()
		{
			if (s_Path != null)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
				File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Values));
			}
		}

		static string Get(string key, char type)
		{
			string value;
			return s_Values.TryGetValue(key, out value) && value[0] == type ? value.Substring(2) : null;
		}

		public static void SetInt(string key, int value) { s_Values[key] = "i:" + value; }
		public static void SetString(string key, string value) { s_Values[key] = "s:" + value; }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v) : defaultValue; }
		public static string GetString(string key, string defaultValue) { string v = Get(key, 's'); return v != null ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteAll() { s_Values.Clear(); }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets()
		{
			// Completed at once and nothing is unloaded, whereas Unity unloads in the background
			// and finishes later.
			AsyncOperation operation = new AsyncOperation();
			operation.m_Done = true;
			return operation;
		}
	}

	// A device: this machine has no vibration.
	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}

	// Editor drawing: nothing is drawn.
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		float tanHalf { get { return Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (2f * position.x / Screen.width - 1f) * tanHalf * aspect;
			float y = (2f * position.y / Screen.height - 1f) * tanHalf;
			Vector3 direction = transform.rotation * new Vector3(x, y, 1f);
			return new Ray(transform.position + direction * nearClipPlane, direction);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = local.x / (local.z * tanHalf * aspect);
			float y = local.y / (local.z * tanHalf);
			return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// A new shader is returned for any name, whereas Unity returns null when no shader of
			// that name exists.
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			name = source.name;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color color;
			return m_Colors.TryGetValue(propertyName, out color) ? color : Color.white;
		}

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }

		/// <summary>
		/// "_Color" is always reported as present here; in Unity the answer depends on the shader.
		/// </summary>
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || m_Colors.ContainsKey(propertyName); }
	}

	public struct BoneWeight
	{
		public int boneIndex0;
		public float weight0;
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
		public BoneWeight[] boneWeights { get; set; }
		public Matrix4x4[] bindposes { get; set; }

		public Bounds bounds
		{
			get
			{
				if (m_Vertices.Length == 0)
				{
					return new Bounds(Vector3.zero, Vector3.zero);
				}
				Bounds bounds = new Bounds(m_Vertices[0], Vector3.zero);
				foreach (Vector3 v in m_Vertices)
				{
					bounds.Encapsulate(v);
				}
				return bounds;
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// The shared mesh is returned, whereas Unity's mesh getter gives the renderer its own copy
		/// on first use.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_Materials = new Material[1];
		[NonSerialized] bool m_Instanced;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; m_Instanced = false; }
		}

		public Material material
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterial = value; }
		}

		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); m_Instanced = false; } }

		// Each renderer gets its own copies of its materials the first time they are asked for, as in Unity.
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					m_Instanced = true;
					for (int i = 0; i < m_Materials.Length; i++)
					{
						m_Materials[i] = m_Materials[i] != null ? new Material(m_Materials[i]) : null;
					}
				}
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
		}

		protected virtual Bounds localBounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
			}
		}

		public Bounds bounds { get { return Collider.WorldBounds(transform, localBounds); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones;
		public bool updateWhenOffscreen;

		protected override Bounds localBounds { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero); } }
	}

	public sealed class AudioClip : Object
	{
		float m_Length;

		public float length { get { return m_Length; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float panLevel = 1f;
		[NonSerialized] bool m_Playing;

		/// <summary>
		/// Stays true until Stop is called, since no clip is ever played through; Unity turns it
		/// false when the clip ends.
		/// </summary>
		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { m_Bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return m_Bools.TryGetValue(name, out value) && value;
		}
	}

	public sealed class AnimationClip : Object
	{
	}

	public sealed class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		[NonSerialized] bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; }
		/// <summary>
		/// The name is ignored and no state is looked up; isPlaying stays true until Stop, unlike
		/// Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play(string animation) { m_Playing = true; }
		public void Stop() { m_Playing = false; }

		public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
	}

	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
		public Color color = Color.gray;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIStyle
	{
	}

	// Immediate-mode GUI: no pointer reaches it here, so no button is ever pressed.
	public static class GUI
	{
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}

	public class TextAsset : Object
	{
		string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text { get { return m_Text; } }
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Sprite : Object
	{
		Rect m_Rect;

		public Rect rect { get { return m_Rect; } }
		public Vector4 border { get { return Vector4.zero; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.name = texture.name;
			sprite.m_Rect = rect;
			return sprite;
		}
	}
}
