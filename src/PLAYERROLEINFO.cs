using System;
using System.Collections.Generic;

/// <summary>
/// The heroes in carousel order (Data/PLAYERROLEINFO:
/// `id mat pic unlock_term unlock_value max_point tier star_score`). unlock_term: 0 kills,
/// 1 gold, 2 free, 3 role help, 99 hero chips, 100 super hero chips; tier is the billing group
/// (1 hero01, 2 hero02, 3 hero03, 0 the free hero).
/// </summary>
[Serializable]
public class PLAYERROLEINFO
{
	private static List<PLAYERROLEINFO> rows;

	public int id;
	// Icon atlas (icon_role00 or icon_role01) and sprite index in it.
	public int mat;
	public int pic;
	public int unlock_term;
	public int unlock_value;
	public int max_point;
	public int tier;
	public int star_score;

	public static List<PLAYERROLEINFO> list
	{
		get
		{
			if (rows == null)
			{
				rows = new List<PLAYERROLEINFO>();
				foreach (string[] r in TableReader.Read("Data/PLAYERROLEINFO"))
				{
					PLAYERROLEINFO info = new PLAYERROLEINFO();
					info.id = int.Parse(r[0]);
					info.mat = int.Parse(r[1]);
					info.pic = int.Parse(r[2]);
					info.unlock_term = int.Parse(r[3]);
					info.unlock_value = int.Parse(r[4]);
					info.max_point = int.Parse(r[5]);
					info.tier = int.Parse(r[6]);
					info.star_score = int.Parse(r[7]);
					rows.Add(info);
				}
			}
			return rows;
		}
	}

	public static PLAYERROLEINFO GetData(int roleId)
	{
		return list.Find(r => r.id == roleId);
	}

	public static PLAYERROLEINFO GetData_index(int idx)
	{
		if (idx < 0 || idx >= list.Count)
			return null;
		return list[idx];
	}

	public static int GetIdx(int roleId)
	{
		return list.FindIndex(r => r.id == roleId);
	}

	/// <summary>
	/// The score this hero needs for the stars of a map group (id_mission / 1000): group 101 is
	/// the first chapter, 102 the second, each chapter asking star_score more.
	/// </summary>
	public virtual int GetStarNeedScore(int group)
	{
		return star_score * (group % 100);
	}
}
