using System;
using System.Collections.Generic;

/// <summary>
/// A caption split into its parts. The text holds them in the order
/// `name|caption|loadown|price`: the title, the long description, the line filled with
/// ColdText.Combine (chip count, star score) and the price template ({0}, {1} = term counts).
/// Missing parts are empty.
/// </summary>
[Serializable]
public class CAPTIONDETAIL
{
	public int id;
	public string name = string.Empty;
	public string caption = string.Empty;
	public string loadown = string.Empty;
	public string price = string.Empty;

	public virtual void Init(int id, string text)
	{
		this.id = id;
		string[] parts = text.Split('|');
		name = parts[0];
		if (parts.Length > 1)
			caption = parts[1];
		if (parts.Length > 2)
			loadown = parts[2];
		if (parts.Length > 3)
			price = parts[3];
	}

	public static CAPTIONDETAIL GetData(int id, List<CAPTIONDETAIL> list)
	{
		return list.Find(c => c.id == id);
	}
}
