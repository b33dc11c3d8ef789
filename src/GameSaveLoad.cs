using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the save in PlayerPrefs, one key a part. Lists are written as "id:count,id:count" or
/// "id,id"; kills as "earned,bought,spent", gold as "earned,bought".
/// </summary>
public class GameSaveLoad
{
	/// <summary>
	/// Builds SAVEDATA.data from PlayerPrefs, with what a new save has: the first hero owned for
	/// good and selected, the first map unlocked, the current version. Also loads the volumes,
	/// the used gift code and the beginner gift flag.
	/// </summary>
	public static void Load()
	{
		SAVEDATA d = new SAVEDATA();
		SAVEDATA.data = d;
		int[] kill = Numbers("Kill", 3);
		d.kill = kill[0];
		d.kill_iap = kill[1];
		d.kill_use = kill[2];
		int[] gold = Numbers("Gold", 2);
		d.gold = gold[0];
		d.gold_iap = gold[1];
		d.firstbuy = PlayerPrefs.GetInt("FirstBuy");
		d.autofire = PlayerPrefs.GetInt("Auto");
		d.version = PlayerPrefs.HasKey("Version") ? PlayerPrefs.GetString("Version") : MyGameSetting.ver;

		int first = PLAYERROLEINFO.list[0].id;
		d.UnLockRole(first, -1);
		foreach (OWNITEM role in Pairs("OwnRole"))
			d.UnLockRole(role.id, role.count);
		d.select_role = PlayerPrefs.GetInt("SelectRole");
		if (d.HasRole(d.select_role) == 0)
			d.select_role = first;
		foreach (OWNITEM star in Pairs("RoleStar"))
		{
			C_ROLESTARPLUS record = SAVEDATA.GetRoleStarPlus(star.id);
			if (record != null)
				record.list_star.Add(star.count);
		}

		d.list_stage.Add(RANKINFO.list[0].id);
		foreach (int id in Numbers("Stage", 0))
		{
			if (!d.list_stage.Contains(id))
				d.list_stage.Add(id);
		}
		d.list_item = Pairs("OwnItem");
		d.list_weapon.AddRange(Numbers("OwnWeapon", 0));
		List<OWNITEM> equip = Pairs("EquipItem");
		for (int i = 0; i < equip.Count && i < d.equip_item.Length; i++)
			d.equip_item[i].Assign(equip[i]);
		d.ReEquipItem();
		foreach (OWNITEM up in Pairs("Up"))
		{
			PLAYERUP info = PLAYERUP.GetData(up.id);
			if (info != null)
				info.point = up.count;
		}

		if (PlayerPrefs.HasKey("VolMusic"))
			SoundManager.vol_music = PlayerPrefs.GetFloat("VolMusic");
		if (PlayerPrefs.HasKey("VolSound"))
			SoundManager.vol_sound = PlayerPrefs.GetFloat("VolSound");
		if (PlayerPrefs.HasKey("ActiveCode"))
			ConfigActiveCode.SetCode(PlayerPrefs.GetString("ActiveCode"));
		Global.isGetBeginnerGift = PlayerPrefs.GetInt("GetBeginnerGift") == 1;
		GAMETIMEINFO.total = PlayerPrefs.GetInt("TotalGameTime");
		string[] daily = PlayerPrefs.HasKey("DailyGameTime") ? PlayerPrefs.GetString("DailyGameTime").Split(':') : null;
		if (daily != null && daily.Length == 2)
		{
			GAMETIMEINFO.day = daily[0];
			GAMETIMEINFO.daily = int.Parse(daily[1]);
		}
	}

	public static void SaveGold()
	{
		Write("Gold", SAVEDATA.data.gold + "," + SAVEDATA.data.gold_iap);
	}

	public static void SaveKill()
	{
		Write("Kill", SAVEDATA.data.kill + "," + SAVEDATA.data.kill_iap + "," + SAVEDATA.data.kill_use);
	}

	public static void SaveOwnItem()
	{
		Write("OwnItem", Join(SAVEDATA.data.list_item));
	}

	/// <summary>
	/// The roles with their counts, the selected role and the stars won ("roleId:key").
	/// </summary>
	public static void SaveOwnRole()
	{
		List<OWNITEM> stars = new List<OWNITEM>();
		foreach (C_ROLESTARPLUS record in SAVEDATA.data.list_rolestar)
		{
			foreach (int key in record.list_star)
				stars.Add(new OWNITEM(record.id, key));
		}
		PlayerPrefs.SetString("RoleStar", Join(stars));
		PlayerPrefs.SetInt("SelectRole", SAVEDATA.data.select_role);
		Write("OwnRole", Join(SAVEDATA.data.list_role));
	}

	public static void SaveOwnWeapon()
	{
		Write("OwnWeapon", string.Join(",", SAVEDATA.data.list_weapon));
	}

	/// <summary>
	/// The upgrade points of every role, "roleId:point".
	/// </summary>
	public static void SaveUp()
	{
		List<OWNITEM> points = new List<OWNITEM>();
		foreach (PLAYERUP up in PLAYERUP.list)
			points.Add(new OWNITEM(up.id, up.point));
		Write("Up", Join(points));
	}

	public static void SaveStage()
	{
		Write("Stage", string.Join(",", SAVEDATA.data.list_stage));
	}

	public static void SaveEquipItem()
	{
		Write("EquipItem", Join(new List<OWNITEM>(SAVEDATA.data.equip_item)));
	}

	public static void SaveFirstBuy()
	{
		PlayerPrefs.SetInt("FirstBuy", SAVEDATA.data.firstbuy);
		PlayerPrefs.Save();
	}

	public static void SaveActiveCode()
	{
		Write("ActiveCode", ConfigActiveCode.GetCode());
	}

	/// <summary>
	/// Called before Global.isGetBeginnerGift is set, so it writes the claim itself.
	/// </summary>
	public static void SaveGetBeginnerGift()
	{
		PlayerPrefs.SetInt("GetBeginnerGift", 1);
		PlayerPrefs.Save();
	}

	public static void SaveVersion()
	{
		SAVEDATA.data.version = MyGameSetting.ver;
		Write("Version", MyGameSetting.ver);
	}

	public static void SaveVol_Music()
	{
		PlayerPrefs.SetFloat("VolMusic", SoundManager.vol_music);
		PlayerPrefs.Save();
	}

	public static void SaveVol_Sound()
	{
		PlayerPrefs.SetFloat("VolSound", SoundManager.vol_sound);
		PlayerPrefs.Save();
	}

	public static void SaveAuto()
	{
		PlayerPrefs.SetInt("Auto", SAVEDATA.data.autofire);
		PlayerPrefs.Save();
	}

	public static void SaveTotalGameTime()
	{
		PlayerPrefs.SetInt("TotalGameTime", GAMETIMEINFO.total);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// "yyyyMMdd:seconds" of the day last played.
	/// </summary>
	public static void SaveDailyGameTime()
	{
		Write("DailyGameTime", GAMETIMEINFO.day + ":" + GAMETIMEINFO.daily);
	}

	private static void Write(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	private static string Join(List<OWNITEM> list)
	{
		return string.Join(",", list.ConvertAll(i => i.id + ":" + i.count));
	}

	private static string[] Split(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return new string[0];
		return PlayerPrefs.GetString(key).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
	}

	private static List<OWNITEM> Pairs(string key)
	{
		List<OWNITEM> list = new List<OWNITEM>();
		foreach (string pair in Split(key))
		{
			string[] f = pair.Split(':');
			list.Add(new OWNITEM(int.Parse(f[0]), int.Parse(f[1])));
		}
		return list;
	}

	/// <summary>
	/// The numbers of a "a,b,c" key, at least length of them (missing ones 0).
	/// </summary>
	private static int[] Numbers(string key, int length)
	{
		string[] parts = Split(key);
		int[] values = new int[Math.Max(length, parts.Length)];
		for (int i = 0; i < parts.Length; i++)
			values[i] = int.Parse(parts[i]);
		return values;
	}
}
