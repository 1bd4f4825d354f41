/*
 * Shows two kinds of popup. An instance filled through its set-only properties builds a
 * confirm/abort dialog whose buttons run the given action and then destroy the dialog; the static
 * Display shows one message at a time, tracked in isPrint, closed by a click or after a delay.
 */
using UnityEngine;
using System;

public class PopupScript : ScriptableObject
{
	System.Action	m_confirm; /// Function to be call when confirm button is pressed

	System.Action	m_abort; /// Function to be call when abort button is pressed

	string m_confirmText = string.Empty;

	string m_abortText = string.Empty;

	string m_text = string.Empty;

	static GameObject isPrint = null;

	#region Test

	public string AbortText
	{
		set { m_abortText = value; }
	}

	public string ConfirmText
	{
		set { m_confirmText = value; }
	}

	public string Text
	{
		set { m_text = value; }
	}

	public System.Action Abort
	{
		set { m_abort = value; }
	}

	public System.Action Confirm
	{
		set { m_confirm = value; }
	}

	public static void Display(string p_text, float p_time)
	{
		// A popup destroyed by its timer compares equal to null under Unity's overloaded ==, so a
		// new one can show after it expires.
		if (isPrint != null)
			return;
		isPrint = Create(p_text, p_time);
	}

	public void Display()
	{
		GameObject popup = Instantiate(Resources.Load("Prefabs/PopupCheck")) as GameObject;

		ButtonScript confirm = GameobjectManager.GetComponentNamedInChildren<ButtonScript>(popup, "confirm");
		ButtonScript abort = GameobjectManager.GetComponentNamedInChildren<ButtonScript>(popup, "abort");

		popup.GetComponentInChildren<UILabel>().text = m_text;

		confirm.GetComponentInChildren<UILabel>().text = m_confirmText;
		confirm.Callback = () => 
		{
			if (m_confirm != null)
				m_confirm.Invoke();
			Destroy(popup);
		};
		abort.GetComponentInChildren<UILabel>().text = m_abortText;
		abort.Callback = () => 
		{
			if (m_abort != null)
				m_abort.Invoke();
			Destroy(popup);			
		};
	}

	#endregion

	static GameObject Create(string p_text, float p_time)
	{
		GameObject popup = Instantiate(Resources.Load("Prefabs/Popup")) as GameObject;
		popup.GetComponent<ButtonScript>().Callback = Close;
		UILabel text = popup.GetComponentInChildren<UILabel>();
		text.text = p_text;
		// A time of zero or less keeps the popup until it is clicked.
		if (p_time > 0)
			Destroy(popup, p_time);
		return (popup);
	}

	static void Close()
	{
		// Clears isPrint so the next static Display can show a popup.
		DestroyImmediate(isPrint);
		isPrint = null;
	}
}
