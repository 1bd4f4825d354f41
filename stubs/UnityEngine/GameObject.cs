// Stand-in for UnityEngine's GameObject, Component, MonoBehaviour and Transform: the objects of the
// scene, their components and hierarchy, and the messages (Awake, Start, Update, ...) that the
// engine sends to scripts by name. Written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_scene = new List<GameObject>();
		// Components added while a scene or prefab is built, waiting for their Awake.
		static List<Component> s_pending = new List<Component>();
		static int s_building;

		internal List<Component> m_components = new List<Component>();
		// The file a prefab was read from, for Instantiate.
		internal JsonElement m_source;
		bool m_active = true;
		bool m_inScene;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string p_name, bool p_inScene)
		{
			this.name = p_name;
			m_inScene = p_inScene;
			if (p_inScene)
				s_scene.Add(this);
			transform = new Transform { m_gameObject = this };
			m_components.Add(transform);
		}

		public Transform transform { get; }

		public bool activeInHierarchy
		{
			get { return (m_active && m_inScene && !m_destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy)); }
		}

		public void SetActive(bool p_value)
		{
			m_active = p_value;
			// Activation here only runs a pending Awake; OnEnable and OnDisable are never sent,
			// unlike Unity.
			if (s_building == 0)
				foreach (Component component in GetComponentsInChildren<Component>())
					component.Awaken();
		}

		public static GameObject Find(string p_name)
		{
			return s_scene.FirstOrDefault(g => g.name == p_name && g.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type p_type)
		{
			foreach (RequireComponent required in p_type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_type) == null)
					AddComponent(required.m_type);
			Component component = (Component)Activator.CreateInstance(p_type, true);
			component.m_gameObject = this;
			m_components.Add(component);
			if (s_building > 0)
				s_pending.Add(component);
			else
				component.Awaken();
			return component;
		}

		internal Component GetComponent(Type p_type)
		{
			return m_components.FirstOrDefault(p_type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// This object's components first, then each child's in order, depth first.
		public T[] GetComponentsInChildren<T>(bool p_includeInactive = false) where T : Component
		{
			return Tree().Where(g => p_includeInactive || g.activeInHierarchy).SelectMany(g => g.m_components.OfType<T>()).ToArray();
		}

		IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.m_children.SelectMany(t => t.gameObject.Tree()));
		}

		public void SendMessage(string p_name, object p_value = null)
		{
			// A message that no component handles is skipped silently here, while Unity's
			// SendMessage with its default options logs an error when there is no receiver.
			foreach (Component component in m_components.ToArray())
				component.Send(p_name, p_value);
		}

		internal override void Discard()
		{
			base.Discard();
			foreach (Transform child in transform.m_children.ToArray())
				child.gameObject.Discard();
			foreach (Component component in m_components)
				component.m_destroyed = true;
			transform.parent = null;
			s_scene.Remove(this);
		}

		// Holds Awake back while p_build makes a scene or prefab, then runs it in creation order.
		internal static void Build(Action p_build)
		{
			s_building++;
			try
			{
				p_build();
			}
			finally
			{
				if (--s_building == 0)
				{
					List<Component> pending = s_pending;
					s_pending = new List<Component>();
					foreach (Component component in pending)
						component.Awaken();
				}
			}
		}
	}

	public class Component : Object
	{
		static Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

		internal GameObject m_gameObject;
		bool m_awoken;
		bool m_started;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Camera camera => GetComponent<Camera>();

		public override string name
		{
			get { return m_gameObject?.name; }
			set { m_gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component => m_gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => m_gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool p_includeInactive = false) where T : Component
			=> m_gameObject.GetComponentsInChildren<T>(p_includeInactive);

		internal void Awaken()
		{
			if (!m_awoken && !m_destroyed && m_gameObject.activeInHierarchy)
			{
				m_awoken = true;
				Send("Awake");
			}
		}

		internal void StartOnce()
		{
			if (!m_started)
			{
				m_started = true;
				Send("Start");
			}
		}

		// Calls the message of that name, whatever its access, declared here or in a base class. An
		// exception in it is logged and the caller goes on, as in the engine.
		internal void Send(string p_name, object p_value = null)
		{
			if (m_destroyed)
				return;
			if (!s_messages.TryGetValue((GetType(), p_name), out MethodInfo method))
			{
				for (Type type = GetType(); method == null && type != null; type = type.BaseType)
					method = type.GetMethod(p_name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				s_messages[(GetType(), p_name)] = method;
			}
			try
			{
				method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { p_value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(GetType().Name + "." + p_name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal override void Discard()
		{
			base.Discard();
			m_gameObject?.m_components.Remove(this);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// The parent's position is simply added here, ignoring its scale and rotation, unlike
			// Unity, which transforms the local position by them.
			get { return (m_parent is null ? localPosition : m_parent.position + localPosition); }
			set { localPosition = m_parent is null ? value : value - m_parent.position; }
		}

		// Setting it keeps the world position.
		public Transform parent
		{
			get { return (m_parent); }
			set
			{
				Vector3 world = position;
				m_parent?.m_children.Remove(this);
				m_parent = value;
				value?.m_children.Add(this);
				position = world;
			}
		}
	}
}
