using UnityEngine;

/// <summary>
/// Tells which effect an item has.
/// </summary>
public enum ItemType
{
	growing,
	mana
}
