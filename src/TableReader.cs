using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared reader of the plain text tables under Resources: one row a line; blank lines and lines
/// starting with '#' are skipped. A missing file gives no rows.
/// </summary>
public class TableReader
{
	public static List<string> Lines(string path)
	{
		List<string> lines = new List<string>();
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (asset == null)
			return lines;
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			if (line.Trim().Length > 0 && !line.StartsWith("#"))
				lines.Add(line);
		}
		return lines;
	}

	/// <summary>
	/// Rows of fields split by spaces or tabs, in the order of the table's fields.
	/// </summary>
	public static List<string[]> Read(string path)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string line in Lines(path))
			rows.Add(line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		return rows;
	}

	/// <summary>
	/// An array field written with commas, e.g. "0,1" gives {0, 1}.
	/// </summary>
	public static int[] Ints(string field)
	{
		string[] parts = field.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			values[i] = int.Parse(parts[i]);
		return values;
	}
}
