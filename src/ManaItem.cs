/*
 * Inventory item that refills the player's Hp to MaxHp, then takes one mana entry off the table
 * view, relays it and removes this component.
 */
using UnityEngine;

class ManaItem : Item
{
	TableView m_view;

	public void Init(TableView p_view)
	{
		m_selectedSprite = "sucette02";
		m_unselectedSprite = "sucette02";
		m_view = p_view;
		m_type = ItemType.mana;
	}

	public void Use(Player p_player)
	{
		p_player.Hp = p_player.MaxHp;
		if (m_view.GetComponentWithObject(m_type)
			&& m_view.GetComponentWithObject(m_type).LinkedObject.Count > 0)
			m_view.RemoveComponent(m_view.GetComponentWithObject(m_type).LinkedObject[0].m_type);
		m_view.InitComponents();
		Destroy(this);
	}
}
