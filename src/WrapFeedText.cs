using System;
using System.Collections.Generic;
using UnityEngine;

// Splits a caption into lines of at most w px and pages of at most h px, estimating a character
// as the slot's font size wide (ASCII half of it) and a line as the font size high.
[Serializable]
public class WrapFeedText : MonoBehaviour
{
	private List<string> pages = new List<string>();

	public virtual void SetWrap(float w, float h, string text)
	{
		GUITextObj obj = gameObject.GetComponent(typeof(GUITextObj)) as GUITextObj;
		float size = obj != null ? obj.size : 20;
		int perPage = Math.Max(1, (int)(h / size));
		List<string> lines = new List<string>();
		foreach (string para in (text ?? "").Replace("\r", "").Split('\n'))
		{
			string line = "";
			float width = 0;
			foreach (char c in para)
			{
				float cw = c < 128 ? size / 2 : size;
				if (width + cw > w && line.Length > 0)
				{
					lines.Add(line);
					line = "";
					width = 0;
				}
				line += c;
				width += cw;
			}
			lines.Add(line);
		}
		pages.Clear();
		for (int i = 0; i < lines.Count; i += perPage)
			pages.Add(string.Join("\n", lines.GetRange(i, Math.Min(perPage, lines.Count - i))));
	}

	public virtual string GetPageText(int page)
	{
		return page >= 0 && page < pages.Count ? pages[page] : "";
	}
}
