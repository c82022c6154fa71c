// Stand-in for Unity's engine (UnityEngine.dll, Unity 3 semantics): objects, game objects, components,
// transforms and messages. Only the members that the project's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) { return !IsNull(o); }
		public static bool operator == (Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		/// <summary>
		/// Takes effect at once, unlike Unity, which destroys objects at the end of the frame;
		/// awoken behaviours get OnDisable but never OnDestroy.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Component c in go.m_Components.ToArray()) Destroy(c);
				foreach (Transform child in go.transform.m_Children.ToArray()) Destroy(child.gameObject);
				go.transform.parent = null;
				Host.s_Objects.Remove(go);
			}
			MonoBehaviour b = o as MonoBehaviour;
			if (b != null && b.m_Awoken && b.enabled && b.gameObject.active) b.Call("OnDisable");
			Component comp = o as Component;
			if (comp != null) comp.gameObject.m_Components.Remove(comp);
			o.m_Destroyed = true;
		}

		public static Object FindObjectOfType (Type type) { return FindSceneObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindSceneObjectsOfType (Type type)
		{
			// Matches components only, so asking for GameObject finds nothing, whereas Unity
			// returns game objects for it.
			return Host.s_Objects.SelectMany(g => g.m_Components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		bool m_Active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Host.s_Objects.Add(this);
		}

		public bool active
		{
			get { return m_Active; }
			set { if (m_Active != value) { m_Active = value; Host.ActiveChanged(this); } }
		}

		public void SetActiveRecursively (bool state)
		{
			active = state;
			foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// Awake and OnEnable do not run here but are left to the host, whereas Unity calls Awake
		/// inside AddComponent on an active object.
		/// </summary>
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public Component GetComponent (Type type) { return m_Components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponentInChildren (Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			if (includeInactive || active) found.AddRange(m_Components.Where(type.IsInstanceOfType));
			foreach (Transform child in transform.m_Children) found.AddRange(child.gameObject.GetComponentsInChildren(type, includeInactive));
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in m_Components.OfType<MonoBehaviour>().ToArray())
				received |= b.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public AudioSource audio { get { return m_GameObject.audio; } }

		public Component GetComponent (Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponentInChildren (Type type) { return m_GameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.m_Awoken && gameObject.active) b.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		// Calls a message method, public or private, declared here or in a base class; false when there is none.
		internal bool Call (string methodName, object value = null)
		{
			MethodInfo m;
			string key = GetType().FullName + "." + methodName;
			if (!s_Methods.TryGetValue(key, out m))
			{
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
				s_Methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Owner = this, m_Routine = routine };
			if (c.Step()) Host.s_Coroutines.Add(c);
			return c;
		}
	}

	public class Transform : Component
	{
		Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return m_Parent; }
			// Keeps localPosition as it is, so the world position moves with the new parent,
			// unlike Unity's parent setter, which keeps the world position.
			set
			{
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
			}
		}
		public int GetChildCount () { return m_Children.Count; }
		public Transform GetChild (int index) { return m_Children[index]; }

		// World placement without rotation: enough for the raycasts of an orthographic view.
		public Vector3 position { get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); } }
		public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		/// <summary>
		/// Adds the angles to localEulerAngles and ignores relativeTo, unlike Unity, which composes
		/// rotations and treats Space.World differently.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}
}
