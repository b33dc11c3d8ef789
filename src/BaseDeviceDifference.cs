using System;
using UnityEngine;

// Per-device text layout: position (GM2, y down), anchor and font of each text slot, plus other
// layout values (pos_other). Subclasses fill them in Init().
[Serializable]
public class BaseDeviceDifference
{
	public Vector2[] pos_text;
	public TextAnchor[] anchor_text;
	public FONTINFO[] fontinfo_text;
	public Vector2[] pos_other;

	// n slots, each visible by default: size 20, white, upper left.
	public virtual void Init_Text(int n)
	{
		pos_text = new Vector2[n];
		anchor_text = new TextAnchor[n];
		fontinfo_text = new FONTINFO[n];
		for (int i = 0; i < n; i++)
		{
			anchor_text[i] = TextAnchor.UpperLeft;
			fontinfo_text[i] = new FONTINFO();
		}
	}

	public virtual void Init_Other(int n)
	{
		pos_other = new Vector2[n];
	}

	public virtual void Set_TextInfo(int idx, GUITextObj obj)
	{
		obj.pos = pos_text[idx];
		obj.anchor = anchor_text[idx];
		obj.size = fontinfo_text[idx].size;
		obj.color = fontinfo_text[idx].color;
		obj.type = fontinfo_text[idx].type;
	}

	public virtual Vector2 Get_OtherPos(int idx)
	{
		return pos_other[idx];
	}
}
