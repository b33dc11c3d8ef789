using System;
using UnityEngine;

/// <summary>
/// A touch rect in screen coordinates (origin bottom left), its original rect and its switch.
/// </summary>
[Serializable]
public class MyTouchRect
{
	public Rect rect;
	public Rect org;
	public bool on;

	/// <summary>
	/// Wraps each rect, switched on.
	/// </summary>
	public static MyTouchRect[] ConverRect(Rect[] rects)
	{
		MyTouchRect[] list = new MyTouchRect[rects.Length];
		for (int i = 0; i < rects.Length; i++)
		{
			list[i] = new MyTouchRect();
			list[i].rect = rects[i];
			list[i].org = rects[i];
			list[i].on = true;
		}
		return list;
	}
}
