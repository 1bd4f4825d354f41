/*
 * Turns keys into player actions: B uses the selected item, holding A or Z while touching a
 * growing object trades Hp for its age or back, and any trigger touched drops a DropableObject's
 * item and sets the jump lock by whether it is a Liane.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof (CharacterController2D))]
class PlayerController : MonoBehaviour
{
	public float m_speed = 1;
	public float m_jumpForce = 1;

	private float m_previousVelocity;

	void Update()
	{
		// Read in Update so one key press uses one item, unlike the held A and Z keys handled in
		// the stay callbacks.
		if (Input.GetKeyDown(KeyCode.B))
			UseItem();
	}

	void OnCollisionStay2D(Collision2D p_collision)
	{
		if (Input.GetKey(KeyCode.A))
			ControlLife(p_collision.gameObject, TimeControl.Add);
		if (Input.GetKey(KeyCode.Z))
			ControlLife(p_collision.gameObject, TimeControl.Drain);
	}

	void OnTriggerStay2D(Collider2D p_collider)
	{
		if (Input.GetKey(KeyCode.A))
			ControlLife(p_collider.gameObject, TimeControl.Add);
		if (Input.GetKey(KeyCode.Z))
			ControlLife(p_collider.gameObject, TimeControl.Drain);
		DropObject(p_collider.gameObject);
		// Check Liane to prevent jump
		if (p_collider.gameObject.GetComponent<Liane>() != null)
		{
			Player.Instance.JumpLock = true;
			// On a Liane, horizontal speed is zeroed and the vertical axis times m_jumpForce sets
			// the climb speed.
			this.rigidbody2D.velocity = new Vector2(0, Input.GetAxis("Vertical") * m_jumpForce);
		}
		else
			Player.Instance.JumpLock = false;
	}

	// Leaving a vine lifts the jump lock.
	void OnTriggerExit2D(Collider2D p_collider)
	{
		if (p_collider.gameObject.GetComponent<Liane>() != null)
			Player.Instance.JumpLock = false;
	}

	void DropObject(GameObject p_gob)
	{
		DropableObject dropObject = p_gob.GetComponent<DropableObject>();
		if (dropObject != null)
			dropObject.DropItem();
	}

	void ControlLife(GameObject p_gob, TimeControl p_control)
	{
		GrowingObject growObject = p_gob.GetComponent<GrowingObject>();
		if (growObject != null)
			growObject.ChangeLife(p_control, GetComponent<Player>());
	}

	void UseItem()
	{
		List<Item> itemList = ItemHub.Instance.SelectedItem;
		if (itemList != null && itemList.Count > 0)
		{
		/// Growing Item
			if (itemList[0] != null && itemList[0].m_type == ItemType.growing)
				(itemList[0] as GrowingItem).CreateObject(Player.Instance);
			if (itemList.Count > 0 && itemList[0] != null && itemList[0].m_type == ItemType.mana)
				(itemList[0] as ManaItem).Use(Player.Instance);
		}
	}
}
