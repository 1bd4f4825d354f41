/*
 * Lets code find a ButtonScript under a given MonoBehaviour by its GameObject name and attach an
 * action that runs on click. The first lookup for an owner scans its children, inactive ones
 * included, and caches that name map for every later call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ButtonScript : UIButton
{
	static MonoBehaviour m_from = null;

	public System.Action	Callback;
	static Dictionary<MonoBehaviour, Dictionary<string, ButtonScript>> m_dictionary = 
		new Dictionary<MonoBehaviour, Dictionary<string, ButtonScript>>();

	void OnClick()
	{
		if (Callback != null)
			Callback.Invoke();
	}

	public static Dictionary<string, ButtonScript> CreateDictionary(MonoBehaviour from)
	{
		Dictionary<string, ButtonScript> dictionary = new Dictionary<string, ButtonScript>();
		ButtonScript[] buttons = from.GetComponentsInChildren<ButtonScript>(true);
		for (int i=0; i<buttons.Length; ++i)
		{
			// Two buttons with the same name under one owner make Add throw.
			dictionary.Add(buttons[i].name, buttons[i]);
		}
		return dictionary;
	}

	public static ButtonScript GetComponent(string buttonName, MonoBehaviour from)
	{
		if (!m_dictionary.ContainsKey(from))
		{
			m_dictionary.Add(from, CreateDictionary(from));
		}
		if (m_dictionary[from].ContainsKey(buttonName))
		{
			return m_dictionary[from][buttonName];
		}
		return null;
	}
}
