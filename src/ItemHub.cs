using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene singleton set in Awake; Instance is null before any Awake has run.
/// </summary>
public class ItemHub : MonoBehaviour
{
	static private ItemHub		s_instance = null;

	TableView					m_view; //TableView to display Hub and item

	/// <summary>
	/// Needs a GameObject named "Hub" carrying a TableView.
	/// </summary>
	void Awake()
	{
		s_instance = this;
		// Init TableView
		m_view = GameObject.Find("Hub").GetComponent<TableView>();
	}

	// Return the TableViewComponent's item
	public List<Item> SelectedItem
	{
		get
		{
			if (m_view.SelectedElements == null || m_view.SelectedElements.Count == 0)
				return null;
			// Only the first selected slot counts; its list holds items of one type.
			return (m_view.SelectedElements[0].LinkedObject);
		}
	}

	// Another TVC with same Item's type, just add the item into this list
	// Else create new TVC and display it
	public void AddItem(Item p_item)
	{
		// Unity object test: false when no slot holds this type yet.
		if (!m_view.GetComponentWithObject(p_item.m_type))
		{
			GameObject item = TableViewComponent.Create(p_item.m_selectedSprite, p_item.m_unselectedSprite, null, 
			                                            null, null, p_item);
			m_view.AddComponent(item.GetComponent<TableViewComponent>());
			m_view.InitComponents();
		}
		else
		{
			m_view.GetComponentWithObject(p_item.m_type).AddElem(p_item);
		}
	}

	// Destroy (or not) the item, call m_view.RemoveComponent to redisplay item
	public void RemoveItem(Item p_item)
	{
		// Removes the first item of p_item's type, which may be another instance; throws when no
		// slot holds that type.
		m_view.RemoveComponent(m_view.GetComponentWithObject(p_item.m_type).LinkedObject[0].m_type);
		m_view.InitComponents();
	}

	/// GETTERS
	public TableView View
	{
		get
		{
			return (m_view);
		}
	}
	public static ItemHub Instance
	{
		get
		{
			return (s_instance);
		}
	}
}
