using System;
using System.Collections.Generic;

/// <summary>
/// The upgrade points of each hero (Data/PLAYERUP: `id point`), saved by GameSaveLoad.SaveUp.
/// </summary>
[Serializable]
public class PLAYERUP
{
	private static List<PLAYERUP> rows;

	public int id;
	public int point;

	public static List<PLAYERUP> list
	{
		get
		{
			if (rows == null)
			{
				rows = new List<PLAYERUP>();
				foreach (string[] r in TableReader.Read("Data/PLAYERUP"))
				{
					PLAYERUP up = new PLAYERUP();
					up.id = int.Parse(r[0]);
					up.point = int.Parse(r[1]);
					rows.Add(up);
				}
			}
			return rows;
		}
	}

	public static PLAYERUP GetData(int roleId)
	{
		return list.Find(u => u.id == roleId);
	}
}
