/*
 * Builds a selectable list entry from a loaded prefab whose UILabel shows how many items the entry
 * holds. Create gives it two hidden sprites that only store the selected and unselected sprite
 * names and sizes, a collider sized from the selected sprite, and a visible sprite on the root
 * that OnClick, Onselect and OnUnselect re-skin. When a parent TableView disallows multiple
 * selection, selecting an entry first unselects the parent's selected elements. The select and
 * unselect callbacks run after each state change, and AddElem and RemoveElem keep the counter and
 * the label in step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TableViewComponent : MonoBehaviour {
	public TableViewComponent() {

	}

	private UISprite m_spriteUnselect;
	private UISprite m_spriteSelect;

	private int m_id;
	private TableViewState m_state = TableViewState.unselected;
	private string m_atlasName;
	private UIAtlas m_atlas;
	private List<Item> m_object;
	private Action m_callbackSelect;
	private Action m_callbackUnselect;
	private TableView m_parent;
	UILabel m_nbrElemLabel;
	private int m_nbrElem;

	/// <summary>
	/// Looks up the atlas holding p_name and sizes the sprite to that sprite's own width and
	/// height, so each call also resizes.
	/// </summary>
	static private void InitSprite(UISprite p_sprite, string p_name, string p_atlasName)
	{
		UIAtlas atlas = Atlas.GetAtlas (p_name, p_atlasName);
		UISpriteData info = atlas.GetSprite (p_name);
		
		p_sprite.spriteName = p_name;
		p_sprite.atlas = atlas;
		p_sprite.depth = 50;
		p_sprite.SetDimensions(info.width, info.height);
	}

	static public GameObject Create(string p_spriteNormal, string p_spriteSelect, string p_atlasName = null, Action p_callbackSelect = null, Action p_callbackUnselect = null, Item p_linkedObject = null)
	{
		GameObject obj = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Font/Arial")) as GameObject;
		obj.name = "TableViewComponent";
		TableViewComponent table = obj.AddComponent<TableViewComponent>();
		// The two sprites that only keep a name and a size sit on inactive children, so they are
		// not drawn and go with the entry.
		GameObject select = new GameObject("SpriteSelect");
		GameObject unselect = new GameObject("SpriteUnselect");
		select.transform.parent = unselect.transform.parent = obj.transform;
		select.SetActive(false);
		unselect.SetActive(false);
		table.SpriteSelect = select.AddComponent<UISprite>();
		table.SpriteUnselect = unselect.AddComponent<UISprite>();

		InitSprite (table.SpriteSelect, p_spriteSelect, p_atlasName);
		InitSprite (table.SpriteUnselect, p_spriteNormal, p_atlasName);
		// The list must exist before the AddElem call at the end of Create, which appends to it.
		table.LinkedObject = new List<Item>();
		table.CallbackSelect = p_callbackSelect;
		table.CallbackUnselect = p_callbackUnselect;
		table.AtlasName = p_atlasName;

		// AddElem writes to this label, so it has to be fetched before the first AddElem below.
		table.m_nbrElemLabel = obj.GetComponent<UILabel>();

		BoxCollider collider = obj.AddComponent<BoxCollider>();
		collider.size = table.SpriteSelect.CalculateBounds().size;
		UISprite plan = obj.AddComponent<UISprite>();
		InitSprite (plan, p_spriteNormal, p_atlasName);
		plan.gameObject.transform.position.Scale(new Vector3(1, 1, 1));

		// The count starts at 1 with the given item; with the default argument a null entry is
		// stored and the label reads 1.
		table.AddElem (p_linkedObject);
		return obj; 
	}

	public TableView Parent
	{
		set{m_parent = value;}
	}

	/// <summary>
	/// A selected entry unselects on click only when it has no parent or the parent allows multiple
	/// selection; otherwise clicking it does nothing, so in a single-selection list it stays
	/// selected.
	/// </summary>
	public void OnClick()
	{
		if (m_state == TableViewState.selected && 
		    (m_parent == null || m_parent.m_allowMultipleSelection)) { 
						OnUnselect ();
			return;
		} else if (m_state == TableViewState.unselected) {
			Onselect();
		}

	}

	/// <summary>
	/// Under single selection each entry the parent reports as selected is unselected first, so
	/// their unselect callbacks run before this entry's select callback.
	/// </summary>
	private void Onselect()
	{
		if (m_parent != null && m_parent.m_allowMultipleSelection == false) {
			foreach (TableViewComponent elem in m_parent.SelectedElements) {
				elem.OnUnselect ();
			}
		}
		m_state = TableViewState.selected;
		UISprite plan = gameObject.GetComponent<UISprite>();
		// Only the name is taken from the hidden sprite; InitSprite fetches the atlas again and
		// resizes the root sprite to the selected sprite's size.
		InitSprite (plan, m_spriteSelect.spriteName, m_atlasName);
		if (m_callbackSelect != null) {
			m_callbackSelect ();
				}
	}
	
	public void OnUnselect()
	{
		m_state = TableViewState.unselected;
		UISprite plan = gameObject.GetComponent<UISprite>();
		InitSprite (plan, m_spriteUnselect.spriteName, m_atlasName);
		if (m_callbackUnselect != null) {
			m_callbackUnselect();
				}
	}

	public UISprite SpriteUnselect 
	{
		get{return m_spriteUnselect;}
		set {m_spriteUnselect = value;}
	}

	public UISprite SpriteSelect 
	{
		get{return m_spriteSelect;}
		set {m_spriteSelect = value;}
	}

	public List<Item> LinkedObject
	{
		get{return m_object;}
		set {m_object = value;}
	}

	public Action CallbackSelect
	{
		set{m_callbackSelect = value;}
	}

	public Action CallbackUnselect
	{
		set{m_callbackUnselect = value;}
	}

	public int Id {
		get {return m_id;}
		set {m_id = value;}
	}

	public TableViewState State
	{
		get{return m_state;}
		set{m_state = value;}
	}

	/// <summary>
	/// Any state other than selected or unselected yields a zero vector.
	/// </summary>
	public Vector2 Dimensions
	{
		get{
			if (m_state == TableViewState.selected)
			{
				return m_spriteSelect.localSize;
			}
			else if (m_state == TableViewState.unselected)
			{
				return m_spriteUnselect.localSize;
			}
			return new Vector2();
		}
	}

	public Vector2 Position
	{
		get{ return gameObject.transform.localPosition;	}
		set{ gameObject.transform.localPosition = value;	}
	}

	public string AtlasName
	{
		set{m_atlasName = value;}
	}

	public int NbrElem
	{
		get{return m_nbrElem;}
	}

	/// <summary>
	/// Each call raises the count by one, e.g. a second AddElem changes the label from "1" to "2".
	/// </summary>
	public void AddElem(Item p_object)
	{
		m_nbrElem++;
		m_nbrElemLabel.text = m_nbrElem.ToString();
		m_object.Add (p_object);
	}

	/// <summary>
	/// Only the counter and label change; LinkedObject keeps every item.
	/// </summary>
	public void RemoveElem()
	{
		m_nbrElem--;
		m_nbrElemLabel.text = m_nbrElem.ToString();
	}

}
