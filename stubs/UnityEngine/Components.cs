// Stand-in for UnityEngine's assets and built-in components that src/ uses: Texture2D, Sprite,
// SpriteRenderer, the 2D colliders and rigidbody, BoxCollider, Collision2D, Camera, Animator and
// AudioSource. Written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Blank: only its size.
	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int p_width, int p_height)
		{
			width = p_width;
			height = p_height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		// 100 pixels to a unit.
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f));

		public static Sprite Create(Texture2D p_texture, Rect p_rect, Vector2 p_pivot)
		{
			return new Sprite { texture = p_texture, rect = p_rect };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;

		public Bounds bounds
		{
			get
			{
				Vector3 size = sprite.bounds.size;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)));
			}
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	// An axis-aligned box of size x scale, centred on the object's position.
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal Vector2 Half => new Vector2(Math.Abs(size.x * transform.localScale.x) / 2f, Math.Abs(size.y * transform.localScale.y) / 2f);
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	// Orthographic, looking along +z.
	public class Camera : Component
	{
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		public Vector3 WorldToViewportPoint(Vector3 p_point)
		{
			Vector3 d = p_point - transform.position;
			return new Vector3(d.x / (2f * orthographicSize * aspect) + 0.5f, d.y / (2f * orthographicSize) + 0.5f, d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p_point)
		{
			return transform.position + new Vector3((p_point.x - 0.5f) * 2f * orthographicSize * aspect, (p_point.y - 0.5f) * 2f * orthographicSize, p_point.z);
		}
	}

	public class Animator : Component
	{
		Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

		// Stand-in only: the state that Play set last, for the host to show.
		public string state { get; private set; }

		public void Play(string p_state) => state = p_state;
		public void SetBool(string p_name, bool p_value) => m_bools[p_name] = p_value;
		public bool GetBool(string p_name) => m_bools.TryGetValue(p_name, out bool value) && value;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}
}
