// Stand-in for UnityEngine.Object and the engine's small statics (ScriptableObject, RequireComponent,
// Debug, Time): a name, destroying now, at the end of the frame or later, prefab copies, and the null
// test that a destroyed object passes. Written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		// Destroys waiting for the end of a frame, with the game time they are due at.
		static List<(Object obj, float time)> s_destroys = new List<(Object, float)>();

		internal bool m_destroyed;

		public virtual string name { get; set; }

		static bool Alive(Object p_obj) => !(p_obj is null) && !p_obj.m_destroyed;

		public static implicit operator bool(Object p_obj) => Alive(p_obj);
		public static bool operator ==(Object p_a, Object p_b) => ReferenceEquals(p_a, p_b) || (!Alive(p_a) && !Alive(p_b));
		public static bool operator !=(Object p_a, Object p_b) => !(p_a == p_b);

		public static void Destroy(Object p_obj, float p_time = 0f)
		{
			s_destroys.Add((p_obj, Time.time + p_time));
		}

		public static void DestroyImmediate(Object p_obj)
		{
			if (Alive(p_obj))
				p_obj.Discard();
		}

		internal virtual void Discard()
		{
			m_destroyed = true;
		}

		// At the end of a frame.
		internal static void DestroyDue()
		{
			List<(Object obj, float time)> due = s_destroys.FindAll(d => d.time <= Time.time);
			s_destroys.RemoveAll(d => d.time <= Time.time);
			foreach ((Object obj, float time) in due)
				DestroyImmediate(obj);
		}

		// A fresh copy, in the scene, of a prefab that Resources.Load gave.
		public static Object Instantiate(Object p_original)
		{
			return Resources.Build(((GameObject)p_original).m_source, true);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.s_scene.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components.OfType<T>()).ToArray();
		}
	}

	public class ScriptableObject : Object
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_type;

		public RequireComponent(Type p_type)
		{
			m_type = p_type;
		}
	}

	public static class Debug
	{
		public static void Log(object p_message)
		{
			Console.WriteLine("log: " + p_message);
		}

		public static void LogError(object p_message)
		{
			Console.WriteLine("error: " + p_message);
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;

		public static float time { get; internal set; }
	}
}
