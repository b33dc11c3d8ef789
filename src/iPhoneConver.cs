using UnityEngine;

// GM2 layout coordinates (px, origin top-left, y down) <-> screen coordinates (origin bottom-left, y up).
public static class iPhoneConver
{
	// Text coordinates are GM2 already.
	public static Vector2 CGM2TextPos(Vector2 v)
	{
		return v;
	}

	// GM2 rects to screen rects, in place; also returns the array.
	public static Rect[] CGM2RectArray(Rect[] r)
	{
		for (int i = 0; i < r.Length; i++)
			r[i] = new Rect(r[i].x, Screen.height - (r[i].y + r[i].height), r[i].width, r[i].height);
		return r;
	}

	// A screen delta to a GM2 delta.
	public static Vector2 ScreenPosToGm2Pos(Vector2 d)
	{
		return new Vector2(d.x, -d.y);
	}

	// A screen point to a GM2 point.
	public static Vector2 ConverScreenPos(Vector2 p)
	{
		return new Vector2(p.x, Screen.height - p.y);
	}

	public static float ScreenY_To_Gm2TextY(float y)
	{
		return Screen.height - y;
	}
}
