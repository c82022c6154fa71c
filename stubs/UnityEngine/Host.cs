// Stand-in for Unity's player loop (UnityEngine.dll): the host side that a real player does itself.
// It runs frames, loads the registered levels, sets the input and clears the engine between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Task> s_Requests = new List<Task>();
		internal static Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
		static Dictionary<string, Action> s_Levels = new Dictionary<string, Action>();
		static string s_NextLevel;
		static bool s_InFrame;
		public static List<Exception> Exceptions = new List<Exception>();

		public static void Reset ()
		{
			foreach (GameObject g in s_Objects) { g.m_Destroyed = true; g.m_Components.ForEach(c => c.m_Destroyed = true); }
			s_Objects.Clear(); s_Coroutines.Clear(); s_Resources.Clear(); s_Levels.Clear(); Exceptions.Clear();
			s_NextLevel = null;
			Time.deltaTime = Time.time = Time.timeSinceLevelLoad = 0;
			Input.mousePosition = Vector3.zero; Input.s_Touches = new Touch[0]; Input.s_Down = Input.s_Up = false;
			Application.s_LogCallback = null;
			PlayerPrefs.s_Prefs = null;
		}

		public static void RegisterLevel (string name, Action build) { s_Levels[name] = build; }
		public static void RegisterResource (string path, Object asset) { s_Resources[path] = asset; }
		public static void LoadLevel (string name) { s_NextLevel = name; }

		public static GameObject Find (string name) { return s_Objects.FirstOrDefault(g => g.name == name); }

		public static void SetMouse (Vector3 position, bool down, bool up) { Input.mousePosition = position; Input.s_Down = down; Input.s_Up = up; }
		public static void SetTouches (params Touch[] touches) { Input.s_Touches = touches; }

		public static void Frame (float deltaTime)
		{
			if (s_NextLevel != null)
			{
				foreach (GameObject g in s_Objects.ToArray()) if (g.transform.parent == null) Object.Destroy(g);
				s_Coroutines.Clear();
				Action build = s_Levels[s_NextLevel];
				s_NextLevel = null;
				build();
				Time.timeSinceLevelLoad = 0;
			}
			s_InFrame = true;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			foreach (MonoBehaviour b in Behaviours()) if (!b.m_Awoken && b.gameObject.active) Wake(b);
			foreach (MonoBehaviour b in Behaviours()) if (Running(b) && !b.m_Started) { b.m_Started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in Behaviours()) if (Running(b) && b.m_Started) b.Call("Update");
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Owner || !c.m_Owner.gameObject.active) s_Coroutines.Remove(c);
				else if (c.Ready() && !c.Step()) s_Coroutines.Remove(c);
			foreach (MonoBehaviour b in Behaviours()) if (Running(b) && b.m_Started) b.Call("OnGUI");
			Input.s_Down = Input.s_Up = false;
			s_InFrame = false;
		}

		public static void Pause (bool paused) { foreach (MonoBehaviour b in Behaviours()) b.Call("OnApplicationPause", paused); }

		// Quitting: OnApplicationQuit, then the scene is torn down (OnDisable), the preferences written
		// and the requests still on their way given a moment to arrive.
		public static void Quit ()
		{
			foreach (MonoBehaviour b in Behaviours()) b.Call("OnApplicationQuit");
			foreach (GameObject g in s_Objects.ToArray()) if (g.transform.parent == null) Object.Destroy(g);
			PlayerPrefs.Save();
			Task.WaitAll(s_Requests.ToArray(), 3000);
		}

		static List<MonoBehaviour> Behaviours () { return s_Objects.SelectMany(g => g.m_Components).OfType<MonoBehaviour>().ToList(); }
		static bool Running (MonoBehaviour b) { return b && b.m_Awoken && b.enabled && b.gameObject.active; }

		static void Wake (MonoBehaviour b)
		{
			b.m_Awoken = true;
			b.Call("Awake");
			if (b && b.enabled && b.gameObject.active) b.Call("OnEnable");
		}

		internal static void ActiveChanged (GameObject g)
		{
			foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.m_Awoken) { if (g.active && s_InFrame) Wake(b); }
				else if (b.enabled) b.Call(g.active ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds (float seconds) { m_Seconds = seconds; }
	}
	public sealed class AsyncOperation : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		float m_ResumeTime;

		internal bool Ready ()
		{
			WWW www = m_Routine.Current as WWW;
			// Only WaitForSeconds and WWW are waited for; any other yield, such as a nested
			// Coroutine or an AsyncOperation, resumes on the next frame, whereas Unity waits for
			// them to finish.
			return Time.time + 1e-4f >= m_ResumeTime && (www == null || www.isDone);
		}

		internal bool Step ()
		{
			try
			{
				if (!m_Routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
			WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
			if (wait != null) m_ResumeTime = Time.time + wait.m_Seconds;
			return true;
		}
	}
}
