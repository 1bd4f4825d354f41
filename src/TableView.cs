/*
 * Lays out TableViewComponents in rows inside the attached UIWidget, centring the group
 * horizontally and stacking rows downward from the top. Callers add or remove components and then
 * call InitComponents to recompute positions; selection state lives on each component and is read
 * back through SelectedElements.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableView : MonoBehaviour
{
	public Vector2			m_offset = new Vector2(0, 0);
	public Vector3			m_componentRatio = new Vector3(1f, 1f, 1f);
	public bool				m_allowMultipleSelection = true;

	UIWidget				m_container;

	List<TableViewComponent>m_components = new List<TableViewComponent>();

	void Awake()
	{
		if ((m_container = GetComponent<UIWidget>()) == null)
			Debug.LogError("TableView : GameObject must contain an UIWidget component");
	}

	public void Reset()
	{
		// Runs backward so RemoveAt leaves the unvisited indices in place; the GameObjects go at
		// the end of the frame.
		for (int i = m_components.Count - 1; i >= 0; --i)
		{
			Destroy(m_components[i].gameObject);
			m_components.RemoveAt(i);
		}
	}

	public void AddComponent(TableViewComponent p_component)
	{
		// Id is the list index at insertion; later removals do not renumber.
		p_component.Id = m_components.Count;
		p_component.gameObject.transform.parent = gameObject.transform;
		p_component.gameObject.transform.localScale = m_componentRatio;
		p_component.Parent = this;
		m_components.Add(p_component);
	}

	public void RemoveComponent(ItemType p_type)
	{
		for (int i=0; i<m_components.Count; ++i)
		{
			// If Item type found, delete it
			if (m_components[i].LinkedObject.Count > 0
				&& m_components[i].LinkedObject[0].m_type == p_type)
			{
				// Removes only the first item of a matching component, so one call uses up one
				// item.
				m_components[i].LinkedObject.Remove(m_components[i].LinkedObject[0]);
				if (m_components[i].LinkedObject.Count == 0)
				// If new count is null, destroy TVC
				{
					Destroy(m_components[i].gameObject);
					m_components.Remove(m_components[i]);
				}
				else
				//If Count != 0, just reset sprite and title of TVC
					m_components[i].RemoveElem();
			}
		}
	}

	private float GetFirstElemX()
	{
		// Starting x, in centred coordinates, for a row holding every component: with container
		// width 200, offset 10 and two 40-wide components, sum is 110 and the result 35, and
		// InitComponents then centres them at -25 and 25, leaving a 10 gap.
		float	first = (m_container.localSize.x / 2f);
		float	sum = m_offset.x;

		foreach (TableViewComponent component in m_components)
			sum += ((component.Dimensions.x * m_componentRatio.x) + m_offset.x);
		
		return (first - (sum / 2f) - m_offset.x);
	}

	public void InitComponents()
	{
		float	current = GetFirstElemX();
		float	yOffset = 0;
		float	maxY = 0;
		Vector2	curDim;
		
		foreach (TableViewComponent component in m_components)
		{
			curDim = new Vector2(component.Dimensions.x * m_componentRatio.x, 
			                     component.Dimensions.y * m_componentRatio.y);
			// Wraps when the next component would pass the container width less offset.x; every
			// row restarts at the same x, computed over all components.
			if (current + curDim.x > m_container.localSize.x - m_offset.x)
			{
				yOffset += (maxY + m_offset.y / 2f);
				current = GetFirstElemX();
			}
			// maxY keeps the tallest height seen plus offset.y and is not reset per row.
			if (curDim.y > maxY)
				maxY = curDim.y + m_offset.y;
			current += curDim.x + m_offset.x;
			component.Position = new Vector2(current - m_container.localSize.x / 2f - (curDim.x / 2f) + m_offset.x,
			                                 -yOffset + m_container.localSize.y / 2f - (curDim.y / 2f) - m_offset.y);

		}
	}

	public List<TableViewComponent> SelectedElements
	{
		get
		{
			List<TableViewComponent> retList = new List<TableViewComponent>();
			foreach (TableViewComponent component in m_components)
			{
				if (component.State == TableViewState.selected)
					retList.Add(component);
			}
			return (retList);
		}
	}

	public List<TableViewComponent> UnselectedElements
	{
		get
		{
			List<TableViewComponent> retList = new List<TableViewComponent>();
			foreach (TableViewComponent component in m_components)
			{
				if (component.State == TableViewState.unselected)
					retList.Add(component);
			}
			return (retList);
		}
	}

	public TableViewComponent GetComponentWithObject(ItemType p_type)
	{
		foreach (TableViewComponent component in m_components)
		{
			if (component.LinkedObject.Count > 0)
			{
				if (component.LinkedObject[0].m_type == p_type)
					return component;
			}
		}
		return null;
	}
}
