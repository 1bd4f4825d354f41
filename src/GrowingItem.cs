/*
 * Seed item: using it spawns a Tree prefab next to the player, costs one Hp, takes one growing
 * entry off the table view and removes this component.
 */
using UnityEngine;

class GrowingItem : Item
{
	private TableView m_view;

	public void Init(float p_maxAge, TableView p_view)
	{
		m_selectedSprite = "graine01";
		m_unselectedSprite = "graine01";
		m_maxAge = p_maxAge;
		m_view = p_view;
		m_type = ItemType.growing;
	}

	public void CreateObject(Player p_player)
	{
		GameObject tree = Instantiate(Resources.Load<GameObject>("Prefabs/Tree")) as GameObject;
		// The tree goes one player-sprite width to the right, with y chosen so its bottom lines up
		// with the player's bottom, 0.1 lower, for centred sprite pivots.
		tree.transform.position = new Vector3(p_player.gameObject.transform.position.x
		                                      + p_player.GetComponent<SpriteRenderer>().sprite.bounds.size.x,
		                                      p_player.gameObject.transform.position.y
		                                      - p_player.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2
		                                      + tree.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2
		                                      - 0.1f);
		//RESIZE TABLEVIEW
		if (m_view.GetComponentWithObject(m_type)
			&& m_view.GetComponentWithObject(m_type).LinkedObject.Count > 0)
			m_view.RemoveComponent(m_view.GetComponentWithObject(m_type).LinkedObject[0].m_type);
		//INIT AGE
		tree.GetComponent<GrowingObject>().m_age = 1;
		p_player.Hp--;

		m_view.InitComponents();
		Destroy(this);
	}
}
