using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The developer panel's content: titles, buttons and spacings in the order added, and the status
/// line. A tap on a button runs its OnClickEvent (ClickButton).
/// </summary>
public class OGBackdoorPanelScript : MonoBehaviour
{
	public delegate void OnClickEvent();

	public class Item
	{
		public string label;
		public OnClickEvent onClick;	// null for a title or a spacing
	}

	private readonly List<Item> m_items = new List<Item>();
	private string m_status = string.Empty;

	public List<Item> Items { get { return m_items; } }
	public string Status { get { return m_status; } }

	public void AddButton(string label, OnClickEvent onClickMethod)
	{
		m_items.Add(new Item() { label = label, onClick = onClickMethod });
	}

	public void AddTitle(string label)
	{
		m_items.Add(new Item() { label = label });
	}

	public void AddSpacing()
	{
		m_items.Add(new Item() { label = string.Empty });
	}

	public void SetStatus(string status)
	{
		m_status = status;
	}

	/// <summary>
	/// A tap on the first button with this label.
	/// </summary>
	public void ClickButton(string label)
	{
		Item item = m_items.Find(x => x.onClick != null && x.label == label);
		if (item != null) item.onClick();
	}
}
