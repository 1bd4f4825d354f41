// Stand-in for the engine's 2D physics step: gravity on each Rigidbody2D, boxes pushed out of solid
// colliders, and the trigger and collision messages between touching BoxCollider2Ds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	static class Physics2D
	{
		const float c_touch = 0.01f;
		const float c_gravity = -9.81f;

		// Trigger pairs touching at the last step.
		static HashSet<(BoxCollider2D, BoxCollider2D)> s_triggers = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		// How far two boxes overlap on each axis: negative when apart.
		static Vector2 Overlap(BoxCollider2D p_a, BoxCollider2D p_b, out Vector2 p_dir)
		{
			p_dir = p_a.transform.position - p_b.transform.position;
			Vector2 extent = new Vector2(p_a.Half.x + p_b.Half.x, p_a.Half.y + p_b.Half.y);
			return new Vector2(extent.x - Math.Abs(p_dir.x), extent.y - Math.Abs(p_dir.y));
		}

		static IEnumerable<BoxCollider2D> Solids(BoxCollider2D p_box)
		{
			return Object.FindObjectsOfType<BoxCollider2D>().Where(c => !c.isTrigger && c.gameObject != p_box.gameObject);
		}

		// Moves p_box's object out of the solid colliders, the shortest way; returns the push.
		internal static Vector2 PushOut(BoxCollider2D p_box)
		{
			Vector2 push = new Vector2(0f, 0f);
			foreach (BoxCollider2D solid in Solids(p_box))
			{
				Vector2 overlap = Overlap(p_box, solid, out Vector2 dir);
				if (overlap.x <= 0f || overlap.y <= 0f)
					continue;
				Vector2 move = overlap.x < overlap.y ? new Vector2(dir.x < 0f ? -overlap.x : overlap.x, 0f)
					: new Vector2(0f, dir.y < 0f ? -overlap.y : overlap.y);
				p_box.transform.position += move;
				push = new Vector2(push.x + move.x, push.y + move.y);
			}
			return push;
		}

		// Resting on top of a solid collider.
		internal static bool Grounded(BoxCollider2D p_box)
		{
			foreach (BoxCollider2D solid in Solids(p_box))
			{
				Vector2 overlap = Overlap(p_box, solid, out Vector2 dir);
				if (overlap.x > 0f && dir.y > 0f && overlap.y > -c_touch)
					return true;
			}
			return false;
		}

		internal static void Step()
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				body.velocity.y += c_gravity * body.gravityScale * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
				BoxCollider2D box = body.GetComponent<BoxCollider2D>();
				if (box == null || box.isTrigger)
					continue;
				// The speed into a collider is lost.
				Vector2 push = PushOut(box);
				if (push.x * body.velocity.x < 0f)
					body.velocity.x = 0f;
				if (push.y * body.velocity.y < 0f)
					body.velocity.y = 0f;
			}

			BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
			HashSet<(BoxCollider2D, BoxCollider2D)> triggers = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Length; ++i)
				for (int j = i + 1; j < boxes.Length; ++j)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector2 overlap = Overlap(a, b, out Vector2 dir);
					if (a.gameObject == b.gameObject || overlap.x < -c_touch || overlap.y < -c_touch
						|| (a.rigidbody2D == null && b.rigidbody2D == null))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						triggers.Add((a, b));
						if (!s_triggers.Contains((a, b)))
							Tell(a, b, "OnTriggerEnter2D");
						Tell(a, b, "OnTriggerStay2D");
					}
					else
					{
						a.gameObject.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
						b.gameObject.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			foreach ((BoxCollider2D a, BoxCollider2D b) in s_triggers.Except(triggers))
				Tell(a, b, "OnTriggerExit2D");
			s_triggers = triggers;
		}

		// Both objects are told, each with the other's collider.
		static void Tell(BoxCollider2D p_a, BoxCollider2D p_b, string p_message)
		{
			p_a.gameObject.SendMessage(p_message, p_b);
			p_b.gameObject.SendMessage(p_message, p_a);
		}
	}
}
