using System;
using System.Collections.Generic;
using UnityEngine;

// A paged grid of sprites (LobbyIap): `first` is the first cell (GM2 rect), rows x cols cells a page.
[Serializable]
public class GM2GUIGridAI
{
	public List<GM2GUITouchAI> items;
	public Rect first;
	public int rows;
	public int cols;
	public int page;

	public virtual void Init(List<GM2GUITouchAI> items, Rect first, int rows, int cols)
	{
		this.items = items;
		this.first = first;
		this.rows = rows;
		this.cols = cols;
	}

	public virtual int GetItemCountsPerPage()
	{
		return rows * cols;
	}

	public virtual int MaxPage()
	{
		return Math.Max(0, (items.Count - 1) / GetItemCountsPerPage());
	}

	// Shows the items of the current page in their cells, hides the others.
	public virtual void Show()
	{
		for (int i = 0; i < items.Count; i++)
		{
			int cell = i - page * GetItemCountsPerPage();
			bool on = cell >= 0 && cell < GetItemCountsPerPage();
			if (on)
				items[i].SetPos(first.x + first.width * (cell % cols + 0.5f), first.y + first.height * (cell / cols + 0.5f));
			items[i].SetVisible(on);
		}
	}

	public virtual void Hide()
	{
		foreach (GM2GUITouchAI item in items)
			item.SetVisible(false);
	}

	public virtual bool IsTouchInside(Vector2 p)
	{
		return p.x >= first.x && p.x < first.x + first.width * cols && p.y >= first.y && p.y < first.y + first.height * rows;
	}

	// Item index under a GM2 point, or -1.
	public virtual int GetTouchedItemIndex(Vector2 p)
	{
		if (!IsTouchInside(p))
			return -1;
		int idx = page * GetItemCountsPerPage() + (int)((p.y - first.y) / first.height) * cols + (int)((p.x - first.x) / first.width);
		return idx < items.Count ? idx : -1;
	}

	// Puts the select frame on the item.
	public virtual void FocusToItem(int idx, GM2GUITouchAI frame, float time, bool unused)
	{
		if (idx < 0 || idx >= items.Count)
			return;
		Vector2 p = items[idx].GetPos();
		frame.SetPos(p.x, p.y);
		frame.SetVisible(true);
	}
}
