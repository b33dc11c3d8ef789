using System;
using UnityEngine;

/// <summary>
/// Touch buttons over rects in screen coordinates (origin bottom left). Check() follows the first
/// finger, MultiCheck() every finger; a state lasts one frame. While lockTouch is set, every
/// instance without ignoreLock sees nothing and forgets the touch it was following.
/// </summary>
[Serializable]
public class ButtonTouch
{
	public static bool lockTouch;

	public MyTouchRect[] touchRect;
	public bool ignoreLock;
	public TOUCHSTATE touchState = TOUCHSTATE.none;
	// Rect pressed on down, kept through move and up (-1 when the press hit no rect).
	public int touchIndex = -1;
	public Vector2 touchPos;
	// Per-frame drag delta.
	public Vector2 touchDis;
	private Vector2 downPos;
	private bool bDown;
	private MultiTouchInfo[] multi = new MultiTouchInfo[] { new MultiTouchInfo(), new MultiTouchInfo(), new MultiTouchInfo(), new MultiTouchInfo(), new MultiTouchInfo() };

	/// <summary>
	/// down: the press (touchIndex = first switched-on rect hit, or -1); move: the finger moved;
	/// sameup: released on the rect it was pressed on (also -1 on -1); anotherup: released
	/// elsewhere, touchIndex still the pressed rect.
	/// </summary>
	public virtual void Check()
	{
		touchState = TOUCHSTATE.none;
		if ((lockTouch && !ignoreLock) || Input.touchCount == 0)
		{
			bDown = false;
			return;
		}
		Touch t = Input.GetTouch(0);
		touchDis = t.position - touchPos;
		touchPos = t.position;
		if (t.phase == TouchPhase.Began)
		{
			bDown = true;
			downPos = touchPos;
			touchDis = Vector2.zero;
			touchIndex = Find(touchPos);
			touchState = TOUCHSTATE.down;
		}
		else if (!bDown)
			return;
		else if (t.phase == TouchPhase.Moved)
			touchState = TOUCHSTATE.move;
		else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
		{
			bDown = false;
			touchState = Find(touchPos) == touchIndex ? TOUCHSTATE.sameup : TOUCHSTATE.anotherup;
		}
	}

	/// <summary>
	/// Total move since down.
	/// </summary>
	public virtual Vector2 GetMove()
	{
		return touchPos - downPos;
	}

	private int Find(Vector2 pos)
	{
		if (touchRect != null)
			for (int i = 0; i < touchRect.Length; i++)
				if (touchRect[i].on && touchRect[i].rect.Contains(pos))
					return i;
		return -1;
	}

	public virtual void Switch(int idx, bool on)
	{
		touchRect[idx].on = on;
	}

	public virtual void SwitchAll(bool on)
	{
		for (int i = 0; i < touchRect.Length; i++)
			touchRect[i].on = on;
	}

	public virtual bool GetSwitch(int idx)
	{
		return touchRect[idx].on;
	}

	/// <summary>
	/// Puts the rect back at its original place plus offset.
	/// </summary>
	public virtual void RectReset(int idx, Vector2 offset)
	{
		Rect org = touchRect[idx].org;
		touchRect[idx].rect = new Rect(org.x + offset.x, org.y + offset.y, org.width, org.height);
	}

	/// <summary>
	/// The device back key.
	/// </summary>
	public virtual bool Check_ButtonBack()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}

	/// <summary>
	/// One slot a finger: down on Began (free slot, idx_down), move, then sameup/anotherup on
	/// release (idx_up). A slot left released is freed on the next call; down and move last a frame.
	/// </summary>
	public virtual void MultiCheck()
	{
		if (lockTouch && !ignoreLock)
		{
			ReleaseMultiTouch();
			return;
		}
		foreach (MultiTouchInfo s in multi)
		{
			if (s.state == TOUCHSTATE.sameup || s.state == TOUCHSTATE.anotherup)
				s.buse = false;
			s.state = TOUCHSTATE.none;
		}
		for (int n = 0; n < Input.touchCount; n++)
		{
			Touch t = Input.GetTouch(n);
			bool began = t.phase == TouchPhase.Began;
			MultiTouchInfo info = null;
			foreach (MultiTouchInfo s in multi)
				if (began ? !s.buse : (s.buse && s.fingerId == t.fingerId))
				{
					info = s;
					break;
				}
			if (info == null)
				continue;
			if (began)
			{
				info.buse = true;
				info.fingerId = t.fingerId;
				info.idx_down = Find(t.position);
				info.idx_up = -1;
				info.state = TOUCHSTATE.down;
			}
			else if (t.phase == TouchPhase.Moved)
				info.state = TOUCHSTATE.move;
			else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				info.idx_up = Find(t.position);
				info.state = info.idx_up == info.idx_down ? TOUCHSTATE.sameup : TOUCHSTATE.anotherup;
			}
		}
	}

	/// <summary>
	/// Slot i, null past the last one.
	/// </summary>
	public virtual MultiTouchInfo Get_MultiTouch(int i)
	{
		return i < multi.Length ? multi[i] : null;
	}

	public virtual void ReleaseMultiTouch()
	{
		foreach (MultiTouchInfo s in multi)
		{
			s.buse = false;
			s.state = TOUCHSTATE.none;
		}
	}
}
