using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene singleton; Instance refers to the last Player to run Awake.
/// </summary>
public class Player : Character
{
	static private Player					s_instance = null;

	List<Item>								m_listItem = new List<Item>();
	private bool							m_lockJump;
	private bool							m_gameOver = false;

	void Awake() { s_instance = this; }

	void Start()
	{
		GetComponent<Animator>().Play("walkup");
	}

	#region Getters / Setters
	public static Player Instance
	{
		get
		{
			return (s_instance);
		}
	}

	public List<Item> ListItem
	{
		get
		{
			return (m_listItem);
		}
	}

	public bool JumpLock
	{
		get
		{
			return (m_lockJump);
		}
		set
		{
			m_lockJump = value;
		}
	}
	#endregion

	void FixedUpdate()
	{
		// Falling faster than 8 units per second or reaching 0 energy ends the game.
		if (rigidbody2D.velocity.y < -8 || m_hp <= 0)
			GameOver();
	}

	/// Show a popUp to ask if Retry or Flee
	public void GameOver()
	{
		// Destroy waits for the end of the frame, so the steps left in it may call this again.
		if (m_gameOver)
			return;
		m_gameOver = true;
		Debug.Log(rigidbody2D.velocity.y);
		new PopupScript {
			Text = "Game Over !",
			ConfirmText = "Try Again",
			AbortText = "Flee",
			Abort = () =>
			{
				Application.LoadLevel("Menu");
			},
			Confirm = () =>
			{
				// Reloads the current level from scratch.
				Application.LoadLevel(Application.loadedLevelName);
			}
			}.Display();
		// Once the player is destroyed this check no longer runs, so the popup is raised once.
		Destroy(gameObject);
	}
}
