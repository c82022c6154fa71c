// Stand-in for Unity's engine services (UnityEngine.dll): log, application, input, screen, time,
// preferences, web requests, resources, physics, cameras, renderers, textures, audio and GUI.
// Only the members that the project's scripts call, doing their work on .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TextureFormat { RGB24, RGBA32 }
	public enum Space { World, Self }

	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;
		public RequireComponent (Type requiredComponent) { m_Type = requiredComponent; }
	}
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }

	public static class Debug
	{
		public static void Log (object message) { Write(message, "", LogType.Log); }
		public static void LogWarning (object message) { Write(message, "", LogType.Warning); }
		public static void LogError (object message) { Write(message, "", LogType.Error); }
		public static void LogException (Exception e)
		{
			Host.Exceptions.Add(e);
			Write(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
		}
		static void Write (object message, string stackTrace, LogType type)
		{
			Console.WriteLine(type == LogType.Log ? "" + message : type + ": " + message);
			if (Application.s_LogCallback != null) Application.s_LogCallback("" + message, stackTrace, type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback (string condition, string stackTrace, LogType type);
		internal static LogCallback s_LogCallback;
		public static RuntimePlatform platform { get; set; }
		public static string persistentDataPath { get; set; }
		public static NetworkReachability internetReachability { get; set; }

		static Application ()
		{
			// Android here until set, unlike Unity, where platform, persistentDataPath and
			// internetReachability are read-only and report the real device.
			platform = RuntimePlatform.Android;
			persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-player");
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
		public static void RegisterLogCallback (LogCallback handler) { s_LogCallback = handler; }
		/// <summary>
		/// Only prints the URL; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine("[Application] open URL " + url); }
		/// <summary>
		/// Only queues the level for the next Host.Frame; the AsyncOperation returned tracks
		/// nothing, whereas Unity's reports the load's progress.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (string name) { Host.LoadLevel(name); return new AsyncOperation(); }
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		internal static Touch[] s_Touches = new Touch[0];
		internal static bool s_Down, s_Up;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch (int index) { return s_Touches[index]; }
		/// <summary>
		/// Only button 0 is ever reported, unlike Unity, which also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && s_Up; }
	}

	public struct Resolution { public int width, height; }
	public static class Screen
	{
		/// <summary>
		/// Writable fields defaulting to 1024 by 768; in Unity they are read-only and give the real
		/// window size.
		/// </summary>
		public static int width = 1024, height = 768;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	// Kept in a file in the persistent data folder, so that a second launch finds them.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_Prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (s_Prefs == null)
					s_Prefs = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return s_Prefs;
			}
		}
		public static string GetString (string key) { string v; return Prefs.TryGetValue(key, out v) ? v : ""; }
		public static int GetInt (string key, int defaultValue) { string v; return Prefs.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static void SetString (string key, string value) { Prefs[key] = value; }
		public static void SetInt (string key, int value) { Prefs[key] = value.ToString(); }
		public static void Save ()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		/// <summary>
		/// Fixed values here; Unity reports the actual graphics card.
		/// </summary>
		public static int graphicsMemorySize { get { return 0; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string deviceUniqueIdentifier { get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName))); } }
	}

	// A real HTTP GET; a coroutine that yields it resumes once it is done.
	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient();
		readonly Task m_Request;
		public string error { get; private set; }
		public bool isDone { get { return m_Request.IsCompleted; } }

		public WWW (string url)
		{
			m_Request = Get(url);
			Host.s_Requests.Add(m_Request);
		}
		async Task Get (string url)
		{
			try
			{
				// The response body is not kept: only error and isDone are filled, whereas Unity's
				// WWW also exposes the downloaded text and bytes.
				HttpResponseMessage response = await s_Client.GetAsync(url);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
		public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Resources
	{
		public static Object Load (string path, Type systemTypeInstance)
		{
			Object asset;
			return Host.s_Resources.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		// The nearest BoxCollider of an active object that the ray meets within the distance.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider box in Object.FindSceneObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>())
			{
				float d;
				if (box.gameObject.active && box.enabled && box.bounds.IntersectRay(ray, out d) && d <= distance && d < hitInfo.distance)
					hitInfo = new RaycastHit { transform = box.transform, distance = d };
			}
			return hitInfo.transform != null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindSceneObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.active && c.tag == "MainCamera"); }
		}
		// Orthographic, one world unit a pixel, centred on the camera, looking along +z.
		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray(transform.position + new Vector3(position.x - Screen.width * 0.5f, position.y - Screen.height * 0.5f, 0), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), Vector3.Scale(transform.lossyScale, size)); } }
	}

	public class Renderer : Component
	{
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
		/// <summary>
		/// Always one element, the single material, unlike Unity, which returns every material of
		/// the renderer.
		/// </summary>
		public Material[] materials { get { return new Material[] { material }; } }
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// Holds its pixels (blank unless set); nothing renders here, so ReadPixels and Apply do nothing.
	public class Texture2D : Texture
	{
		byte[] m_Pixels;
		public Texture2D (int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// Format and mipmap are ignored: every texture holds four bytes a pixel, even RGB24,
			// which in Unity has three.
			m_Pixels = new byte[width * height * 4];
		}
		public void ReadPixels (Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply () { }
		public byte[] EncodeToPNG ()
		{
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(m_Pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}

	public class AudioClip : Object { }

	// Prints the sound that it plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { PlayOneShot(clip); }
		public void PlayOneShot (AudioClip clip)
		{
			isPlaying = true;
			Console.WriteLine("[AudioSource " + name + "] plays " + (clip != null ? clip.name : "nothing"));
		}
		/// <summary>
		/// isPlaying stays true until Stop, since no clip ever ends here, whereas in Unity it turns
		/// false when the clip finishes.
		/// </summary>
		public void Stop () { isPlaying = false; }
	}

	public class GUIStyle { }
	public static class GUI
	{
		// True when the mouse is released inside the rect (counted from the screen's top-left) this frame.
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
		public static void DrawTexture (Rect position, Texture image) { }
	}
}
