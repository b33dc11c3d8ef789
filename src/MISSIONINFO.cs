using System;
using System.Collections.Generic;

/// <summary>
/// The missions (Data/MISSIONINFO: `id_mission id_map type reply term term_count`). type 0 goes
/// through the stage's level step; reply 1 is a replay whose unlock is not saved; term lists the
/// consume types (0 kills, 1 gold) and term_count their amounts, both comma separated.
/// </summary>
[Serializable]
public class MISSIONINFO
{
	private static List<MISSIONINFO> rows;

	// The mission the stage plays, set on the map screen.
	public static MISSIONINFO choose_mission;

	public int id_mission;
	// Map prefab Map/Map_<id_map>.
	public int id_map;
	public int type;
	public bool reply;
	public int[] term;
	public int[] term_count;

	public static List<MISSIONINFO> list
	{
		get
		{
			if (rows == null)
			{
				rows = new List<MISSIONINFO>();
				foreach (string[] r in TableReader.Read("Data/MISSIONINFO"))
				{
					MISSIONINFO info = new MISSIONINFO();
					info.id_mission = int.Parse(r[0]);
					info.id_map = int.Parse(r[1]);
					info.type = int.Parse(r[2]);
					info.reply = r[3] == "1";
					info.term = TableReader.Ints(r[4]);
					info.term_count = TableReader.Ints(r[5]);
					rows.Add(info);
				}
			}
			return rows;
		}
	}

	public static MISSIONINFO GetData(int missionId)
	{
		return list.Find(m => m.id_mission == missionId);
	}
}
