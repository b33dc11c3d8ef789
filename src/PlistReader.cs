using UnityEngine;

// Atlas reader: UIPList/.../NAME holds one frame "x y w h" a line (frame i = sprite i).
public static class PlistReader
{
	// Appends the frames as Rect; returns their count, or -1 when the file does not exist.
	public static int GetTextureCoordinatesGM2(UnityScript.Lang.Array outPlist, string dirPath, string name)
	{
		if (Resources.Load(dirPath + name, typeof(TextAsset)) == null)
			return -1;
		string[] lines = ReadFile.ReadLines(dirPath + name);
		foreach (string line in lines)
		{
			string[] f = ReadFile.Fields(line);
			outPlist.Add(new Rect(ReadFile.Num(f[0]), ReadFile.Num(f[1]), ReadFile.Num(f[2]), ReadFile.Num(f[3])));
		}
		return lines.Length;
	}
}
