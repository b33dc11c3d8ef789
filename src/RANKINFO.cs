using System;
using System.Collections.Generic;

/// <summary>
/// The map carousel's order (Data/RANKINFO: `id mat pic`): id is the mission id, the icon is
/// sprite pic + 1 of icon atlas mat (only 0 exists).
/// </summary>
[Serializable]
public class RANKINFO
{
	private static RANKINFO[] rows;

	public int id;
	public int mat;
	public int pic;

	public static RANKINFO[] list
	{
		get
		{
			if (rows == null)
			{
				List<RANKINFO> read = new List<RANKINFO>();
				foreach (string[] r in TableReader.Read("Data/RANKINFO"))
				{
					RANKINFO info = new RANKINFO();
					info.id = int.Parse(r[0]);
					info.mat = int.Parse(r[1]);
					info.pic = int.Parse(r[2]);
					read.Add(info);
				}
				rows = read.ToArray();
			}
			return rows;
		}
	}

	/// <summary>
	/// The index of the mission in list, -1 when it is not there.
	/// </summary>
	public static int GetIdx(int missionId)
	{
		return Array.FindIndex(list, r => r.id == missionId);
	}
}
