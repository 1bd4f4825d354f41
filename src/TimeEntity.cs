/*
 * Tracks an age against m_maxAge; ChangeLife trades one character Hp for one age point, Add only
 * while Hp is above 0, Drain only below MaxHp.
 */
using UnityEngine;

class TimeEntity : MonoBehaviour
{
	public float m_age = 0f;
	public float m_maxAge = 0f;
	
	public float LifePercentage
	{
		get
		{
			return (((m_age) / m_maxAge) * 100);
		}
	}

	public void ChangeLife(TimeControl p_control, Character p_charact)
	{
		if (p_control == TimeControl.Add)
		{
			if (p_charact.Hp > 0)
			{
				++m_age;
				p_charact.Hp--;
			}
		}
		else if (p_charact.Hp < p_charact.MaxHp)
		{
			--m_age;
			p_charact.Hp++;
		}
	}
}
