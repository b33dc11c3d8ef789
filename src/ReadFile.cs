using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Readers of TexFile/NAME (a TextAsset): sprite lines "x y show parent" and touch lines "touch x y w h".
public static class ReadFile
{
	// Sprite entries in order (the "touch" lines are skipped).
	public static void ReadTexFile(string path, UnityScript.Lang.Array outTex)
	{
		string[] lines = ReadLines(path);
		if (lines == null)
			return;
		int index = 0;
		foreach (string line in lines)
		{
			string[] f = Fields(line);
			if (f[0] == "touch")
				continue;
			TEXFILESTRUCT t = new TEXFILESTRUCT();
			t.x = Num(f[0]);
			t.y = Num(f[1]);
			t.bShowBegin = f.Length > 2 && f[2] == "1";
			t.parentIndex = f.Length > 3 ? (int)Num(f[3]) : -1;
			t.index = index++;
			outTex.Add(t);
		}
	}

	// Touch rects (GM2 px, x,y = top-left corner) into the preallocated array, in order.
	public static void ReadTouchInfoFile(string path, Rect[] rects)
	{
		string[] lines = ReadLines(path);
		if (lines == null)
			return;
		int i = 0;
		foreach (string line in lines)
		{
			string[] f = Fields(line);
			if (f[0] != "touch" || i >= rects.Length)
				continue;
			rects[i++] = new Rect(Num(f[1]), Num(f[2]), Num(f[3]), Num(f[4]));
		}
	}

	// The non-blank, non-# lines of a TextAsset, or null when it does not exist.
	public static string[] ReadLines(string path)
	{
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.Log("*Warning : file not found - " + path);
			return null;
		}
		List<string> list = new List<string>();
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length > 0 && !line.StartsWith("#"))
				list.Add(line);
		}
		return list.ToArray();
	}

	public static string[] Fields(string line)
	{
		return line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
	}

	public static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
