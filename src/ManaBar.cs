/*
 * Each physics step fills the attached slider with the player's Hp over MaxHp.
 */
using UnityEngine;

class ManaBar : MonoBehaviour
{
	private UISlider m_bar;

	void Awake()
	{
		m_bar = gameObject.GetComponent<UISlider>();
	}

	void FixedUpdate()
	{
		m_bar.value = (float)Player.Instance.Hp / (float)Player.Instance.MaxHp;
	}
}
