using UnityEngine;

// Item base class
public class Item : MonoBehaviour
{
	public string			m_selectedSprite; //Sprite name when the item is selected
	public string			m_unselectedSprite; //Sprite name when the item is unselected

	public float			m_maxAge;
	/// <summary>
	/// The hub groups items by this type, one bar slot per type.
	/// </summary>
	public ItemType			m_type;
}

// Differnet cases of Enum :
//		growing		Growing tree
//		shrinking	Shrinking tree (not use yet)
//		decreasing	Decreasing tree (not use yet)
//		mana		Water (increase hp)
public enum ItemType
{
	growing,
	shrinking,
	decreasing,
	mana
};

// States of table view component, if selected or not
public enum TableViewState
{
	selected,
	unselected
};

/// <summary>
/// Add spends player energy to age a plant; Drain takes age back as energy.
/// </summary>
public enum TimeControl
{
	Add,
	Drain
};
