using UnityEngine;

public class Exit : MonoBehaviour {
	public string m_levelName; //The level to load

	/// <summary>
	/// Any collider entering this trigger loads the level, not only the player's.
	/// </summary>
	void OnTriggerEnter2D(Collider2D p_collid) {
		Application.LoadLevel(m_levelName);
	}
}
