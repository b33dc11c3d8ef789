/*
 * Holds a per-stage working copy of the equipped items, kill and gold tallies and missions, filled
 * from SAVEDATA.data. Init resets it. ComputeUse charges item use to the saved data, End saves
 * that use and recopies the equipment, and Save_Kill_Gold stores only the gains since its last
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StageTmpData
{
	public OWNITEM[] equip_item;
	public int[] compute_count;
	public int kill;
	public int gold;
	public int goldRate;
	public int saved_kill;
	public int saved_gold;
	public List<MISSIONSAVEINFO> list_mission;

	public StageTmpData()
	{
		// InitEquipItem reads SAVEDATA.data.equip_item with these same four indices.
		equip_item = new OWNITEM[4];
		compute_count = new int[4];
		goldRate = 1;
	}

	public virtual void Init()
	{
		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot != null)
		{
			UIManager uiManager = uiRoot.GetComponent<UIManager>();
			if (uiManager != null)
				uiManager.SetStageFantastCoins();
		}

		InitEquipItem();
		kill = 0;
		gold = 0;
		goldRate = 1;
		saved_kill = 0;
		saved_gold = 0;
		list_mission = new List<MISSIONSAVEINFO>(SAVEDATA.data.list_mission);
	}

	public virtual void InitEquipItem()
	{
		for (int i = 0; i < equip_item.Length; i++)
		{
			if (equip_item[i] == null)
				equip_item[i] = new OWNITEM();
			equip_item[i].Assign(SAVEDATA.data.equip_item[i]);
			// Records the count at the last sync, so ComputeUse acts only on slots that changed
			// since then.
			compute_count[i] = equip_item[i].count;
		}
	}

	public virtual void End()
	{
		ComputeUse();
		GameSaveLoad.SaveOwnItem();
		SAVEDATA.data.ReEquipItem();
		GameSaveLoad.SaveEquipItem();
		InitEquipItem();
	}

	public virtual void ComputeUse()
	{
		for (int i = 0; i < equip_item.Length; i++)
		{
			if (compute_count[i] != equip_item[i].count)
			{
				compute_count[i] = equip_item[i].count;
				// Usage is measured against the saved count: saved 5 and current 3 gives
				// UseItem(id, 2).
				int used = SAVEDATA.data.equip_item[i].count - equip_item[i].count;
				SAVEDATA.data.UseItem(equip_item[i].id, used);
				// Only slot 2 with positive use is reported to analytics.
				if (i == 2 && used > 0)
					ManagerGoogleAnalytics.Send_Analytics_UseTime(EM_ANALYTICSACTION.item, equip_item[2].id, used);
			}
		}
	}

	public virtual void Replay()
	{
	}

	public virtual int Get_Seed()
	{
		// An id of zero or less yields 0.
		if (equip_item[0].id <= 0)
			return 0;
		else
			return equip_item[0].id;
	}

	public virtual void Save_Kill_Gold()
	{
		// With kill 12 and saved_kill 8, this reports 4 and sets saved_kill to 12, so a repeat
		// call with no new kills reports 0.
		int num = kill - saved_kill;
		saved_kill += num;
		SAVEDATA.showMeKill(num);
		GameSaveLoad.SaveKill();

		num = gold - saved_gold;
		saved_gold += num;
		SAVEDATA.data.Show_me_gold(num);
		GameSaveLoad.SaveGold();
	}
}
