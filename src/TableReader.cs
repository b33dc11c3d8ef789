using System;
using System.Collections.Generic;

/// <summary>
/// Shared reader of the plain text tables under Resources: one row a line; blank lines and lines
/// starting with '#' are skipped. A missing file gives no rows.
/// </summary>
public class TableReader
{
	public static List<string> Lines(string path)
	{
		return new List<string>(ReadFile.ReadLines(path) ?? new string[0]);
	}

	/// <summary>
	/// Rows of fields split by spaces or tabs, in the order of the table's fields.
	/// </summary>
	public static List<string[]> Read(string path)
	{
		return Lines(path).ConvertAll(ReadFile.Fields);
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
