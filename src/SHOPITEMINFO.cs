using System;
using System.Collections.Generic;

/// <summary>
/// The store's packs (Data/SHOPITEMINFO: `id one_buy`), in grid order: id is the StoreCaption
/// id, one_buy the gold (or kills) granted.
/// </summary>
[Serializable]
public class SHOPITEMINFO
{
	private static List<SHOPITEMINFO> rows;

	public int id;
	public int one_buy;

	public static List<SHOPITEMINFO> list
	{
		get
		{
			if (rows == null)
			{
				rows = new List<SHOPITEMINFO>();
				foreach (string[] r in TableReader.Read("Data/SHOPITEMINFO"))
				{
					SHOPITEMINFO info = new SHOPITEMINFO();
					info.id = int.Parse(r[0]);
					info.one_buy = int.Parse(r[1]);
					rows.Add(info);
				}
			}
			return rows;
		}
	}

	public static SHOPITEMINFO GetIapData_index(int idx)
	{
		if (idx < 0 || idx >= list.Count)
			return null;
		return list[idx];
	}
}
