/*
 * Swaps the sprite among growth phases by life percentage, resizes the collider to match, and
 * turns back into a seed item once age drops below zero.
 */
using UnityEngine;
using System.Collections.Generic;

class GrowingObject : TimeEntity
{ 
	public List<SpriteRenderer>	m_phases = new List<SpriteRenderer>();
	public int					m_sens = 1;

	private SpriteRenderer m_activeSprite;
	private float m_previousHeight;

	void Awake()
	{
		m_activeSprite = gameObject.GetComponent<SpriteRenderer>();
		m_previousHeight = m_activeSprite.sprite.bounds.size.y;
	}

	void FixedUpdate()
	{
		SpriteRenderer newSprite = GetPhaseInInterval();
		if (newSprite != null)
		{
			// Update Rendere and Collider
			m_activeSprite.sprite = newSprite.sprite;
			// Moves the centre by half the height change over m_sens: with m_sens 1, a sprite 2
			// units taller rises 1, so a centred sprite keeps its bottom edge; with -1 it keeps
			// its top edge.
			m_activeSprite.transform.position = new Vector2(m_activeSprite.transform.position.x, 
			                                                m_activeSprite.transform.position.y 
			                                                + (m_activeSprite.bounds.size.y - m_previousHeight) / (2 * m_sens));
			m_activeSprite.GetComponent<BoxCollider2D>().size = m_activeSprite.sprite.bounds.size;

			m_previousHeight = m_activeSprite.bounds.size.y;
		}
		if (m_age < 0)
			DropItem();
	}

	SpriteRenderer GetPhaseInInterval()
	{
		// With four phases the starts are 0, 25, 50 and 75, so 60 percent picks the third phase.
		float range = (1 / (float)m_phases.Count * 100);
		SpriteRenderer retSprite = m_phases[0];
		float i = 0;

		foreach (SpriteRenderer sprite in m_phases)
		{
			// Returns the phase before the first interval start above the percentage; the last
			// phase when no start is above it.
			if (i > LifePercentage)
				return (retSprite);
			retSprite = sprite;
			i += range;
		}
		return (retSprite);
	}

	void DropItem()
	{
		GrowingItem item = ItemHub.Instance.gameObject.AddComponent<GrowingItem>();
		Destroy(gameObject);
		item.Init(m_maxAge, ItemHub.Instance.View);
		Player.Instance.ListItem.Add(item);
		ItemHub.Instance.AddItem(item);
	}
}
