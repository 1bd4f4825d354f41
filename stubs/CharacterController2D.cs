// Stand-in for the CharacterController2D script that moves the player: a move that stops at solid
// colliders, whether it rests on one, and the velocity of the last move.
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
	public Vector3 velocity;
	public bool isGrounded;

	public void move(Vector3 p_delta)
	{
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		Vector3 start = transform.position;
		transform.position = start + p_delta;
		Physics2D.PushOut(box);
		isGrounded = Physics2D.Grounded(box);
		velocity = (transform.position - start) / Time.deltaTime;
	}
}
