/*
 * Ends the game while any 2D collider stays inside this trigger.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public Water()
	{
	}

	void OnTriggerStay2D(Collider2D p_collider)
	{
		Player.Instance.GameOver ();
	}
}
