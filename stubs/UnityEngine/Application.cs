// Stand-in for UnityEngine's Application, Input and Resources: level loading and the frame that sends
// the scripts their messages, the keys, and prefabs read from Resources/<path>.json beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		static string s_pendingLevel;

		// Stand-in only: the builder of each level, registered by the host.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

		public static string loadedLevelName { get; private set; }

		// Stand-in only: Quit was called; the host ends its loop.
		public static bool hasQuit { get; private set; }

		// Loads at the end of the frame.
		public static void LoadLevel(string p_name)
		{
			if (levels.ContainsKey(p_name))
				s_pendingLevel = p_name;
			else
				Debug.LogError("Level '" + p_name + "' is not registered");
		}

		public static void Quit()
		{
			hasQuit = true;
		}

		// Stand-in only: one frame of the game.
		public static void RunFrame()
		{
			Time.time += Time.deltaTime;
			foreach (Component component in Object.FindObjectsOfType<Component>())
				component.StartOnce();
			foreach (Component component in Object.FindObjectsOfType<Component>())
				component.Send("FixedUpdate");
			Physics2D.Step();
			foreach (Component component in Object.FindObjectsOfType<Component>())
				component.Send("Update");
			Object.DestroyDue();
			Input.EndFrame();
			if (s_pendingLevel != null)
			{
				loadedLevelName = s_pendingLevel;
				s_pendingLevel = null;
				foreach (GameObject gameObject in GameObject.s_scene.ToArray())
					Object.DestroyImmediate(gameObject);
				GameObject.Build(levels[loadedLevelName]);
			}
		}
	}

	public static class Input
	{
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode p_key) => s_held.Contains(p_key);
		public static bool GetKeyDown(KeyCode p_key) => s_down.Contains(p_key);

		public static float GetAxis(string p_axis)
		{
			if (p_axis != "Vertical")
				return 0f;
			return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
		}

		// Stand-in only: the host presses and releases keys.
		public static void Press(KeyCode p_key)
		{
			if (s_held.Add(p_key))
				s_down.Add(p_key);
		}

		public static void Release(KeyCode p_key) => s_held.Remove(p_key);

		internal static void EndFrame() => s_down.Clear();
	}

	// A file is one GameObject: {"name", "active", "components": {"Type": {"field": value}}, "children"}.
	public static class Resources
	{
		static Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string p_path) => Load<GameObject>(p_path);

		// An inactive prefab out of the scene, read once; null when there is no such file.
		public static T Load<T>(string p_path) where T : Object
		{
			if (!s_prefabs.TryGetValue(p_path, out GameObject prefab))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", p_path + ".json");
				s_prefabs[p_path] = prefab = File.Exists(file) ? Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement, false) : null;
			}
			return prefab as T;
		}

		// Makes the objects of a file, sets their fields, then runs their Awake.
		internal static GameObject Build(JsonElement p_root, bool p_inScene)
		{
			List<GameObject> objects = new List<GameObject>();
			List<(object, JsonElement)> fields = new List<(object, JsonElement)>();
			GameObject Make(JsonElement p_node, Transform p_parent)
			{
				GameObject gameObject = new GameObject(p_node.GetProperty("name").GetString(), p_inScene);
				objects.Add(gameObject);
				gameObject.transform.parent = p_parent;
				if (p_node.TryGetProperty("active", out JsonElement active))
					gameObject.SetActive(active.GetBoolean());
				if (p_node.TryGetProperty("components", out JsonElement components))
					foreach (JsonProperty component in components.EnumerateObject())
						fields.Add((gameObject.AddComponent(typeof(Object).Assembly.GetType(component.Name)
							?? typeof(Object).Assembly.GetType("UnityEngine." + component.Name)), component.Value));
				if (p_node.TryGetProperty("children", out JsonElement children))
					foreach (JsonElement child in children.EnumerateArray())
						Make(child, gameObject.transform);
				return gameObject;
			}
			GameObject root = null;
			GameObject.Build(() =>
			{
				root = Make(p_root, null);
				root.m_source = p_root;
				foreach ((object target, JsonElement value) in fields)
					Fill(target, value, objects);
			});
			return root;
		}

		static void Fill(object p_target, JsonElement p_value, List<GameObject> p_objects)
		{
			foreach (JsonProperty property in p_value.EnumerateObject())
			{
				FieldInfo field = p_target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				field.SetValue(p_target, Value(property.Value, field.FieldType, p_objects));
			}
		}

		// A string for a component names an object of the same file; an object is a struct or class.
		static object Value(JsonElement p_value, Type p_type, List<GameObject> p_objects)
		{
			switch (p_value.ValueKind)
			{
				case JsonValueKind.String:
					if (typeof(Component).IsAssignableFrom(p_type))
						return p_objects.First(g => g.name == p_value.GetString()).GetComponent(p_type);
					return p_value.GetString();
				case JsonValueKind.Number:
					return Convert.ChangeType(p_value.GetDouble(), p_type);
				case JsonValueKind.Array:
					Type item = p_type.IsArray ? p_type.GetElementType() : p_type.GetGenericArguments()[0];
					IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
					foreach (JsonElement element in p_value.EnumerateArray())
						list.Add(Value(element, item, p_objects));
					if (!p_type.IsArray)
						return list;
					Array array = Array.CreateInstance(item, list.Count);
					list.CopyTo(array, 0);
					return array;
				case JsonValueKind.Object:
					object value = RuntimeHelpers.GetUninitializedObject(p_type);
					Fill(value, p_value, p_objects);
					return value;
				default:
					return p_value.GetBoolean();
			}
		}
	}
}
