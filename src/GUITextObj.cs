using System;
using UnityEngine;

// One text slot: text, shown flag, GM2 position (y down), font size, colour, anchor, font kind.
[Serializable]
public class GUITextObj : MonoBehaviour
{
	public string text = "";
	public bool show;
	public Vector2 pos;
	public int size = 20;
	public Color color = Color.white;
	public TextAnchor anchor = TextAnchor.UpperLeft;
	public int type;

	public virtual bool IsVisible()
	{
		return show && gameObject.activeInHierarchy;
	}
}
