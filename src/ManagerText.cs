using System;
using System.Collections.Generic;
using UnityEngine;

// The text slots of the current scene (slot index = list index). Created once by ManagerMenu and
// kept in `self`; each scene recreates its slots with CreateTextObj.
[Serializable]
public class ManagerText
{
	[NonSerialized]
	public static ManagerText self;
	public List<GUITextObj> list_text = new List<GUITextObj>();

	public ManagerText()
	{
		self = this;
	}

	// A new hidden slot `index` ("Text#index" under parent), replacing the old one. layer is the text layer (12).
	public virtual GUITextObj CreateTextObj(GameObject parent, int layer, int index)
	{
		GameObject obj = new GameObject("Text#" + index);
		if (parent != null)
			obj.transform.parent = parent.transform;
		GUITextObj text = obj.AddComponent(typeof(GUITextObj)) as GUITextObj;
		while (list_text.Count <= index)
			list_text.Add(null);
		if (list_text[index] != null)
			UnityEngine.Object.Destroy(list_text[index].gameObject);
		list_text[index] = text;
		return text;
	}

	public virtual GUITextObj GetTextObj(int index)
	{
		return index < list_text.Count ? list_text[index] : null;
	}

	// Sets the text and shows the slot.
	public virtual void SetText(int index, string text)
	{
		GUITextObj obj = GetTextObj(index);
		if (obj == null)
			return;
		obj.text = text;
		obj.show = true;
	}

	public virtual void SetEnable(int index, bool on)
	{
		GUITextObj obj = GetTextObj(index);
		if (obj != null)
			obj.show = on;
	}
}
