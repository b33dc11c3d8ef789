/*
 * Parses id-tab-text lines from a resource and appends one entry a line to the caller's list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A raw text row, `id<TAB>text` a line.
/// </summary>
[Serializable]
public class CAPTIONINFO
{
	public int id;
	public string text;

	public static void Read(string resPath, List<CAPTIONINFO> list)
	{
		foreach (string line in TableReader.Lines(resPath))
		{
			int tab = line.IndexOf('\t');
			CAPTIONINFO info = new CAPTIONINFO();
			info.id = int.Parse(line.Substring(0, tab));
			// Only the first tab splits the line; any later tabs stay in the text.
			info.text = line.Substring(tab + 1);
			list.Add(info);
		}
	}
}
