using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's save. Counts of roles and items: -1 owned for good, 0 not owned, N > 0 uses left.
/// </summary>
[Serializable]
public class SAVEDATA
{
	private static SAVEDATA save;

	// Kills earned in stages, bought, and spent on unlocks.
	public int kill;
	public int kill_iap;
	public int kill_use;
	// Gold earned and bought.
	public int gold;
	public int gold_iap;
	public int firstbuy;
	public int select_role;
	public string version;
	public int autofire;
	public List<OWNITEM> list_role = new List<OWNITEM>();
	public List<OWNITEM> list_item = new List<OWNITEM>();
	public List<int> list_weapon = new List<int>();
	// Unlocked mission ids.
	public List<int> list_stage = new List<int>();
	public List<C_ROLESTARPLUS> list_rolestar = new List<C_ROLESTARPLUS>();
	public List<CL_WEAPONLV> list_seed = new List<CL_WEAPONLV>();
	public List<MISSIONSAVEINFO> list_mission = new List<MISSIONSAVEINFO>();
	// Slot 0 seed, 1 summon, 2 battle item, 3 spare; id 0 is an empty slot.
	public OWNITEM[] equip_item = new OWNITEM[] { new OWNITEM(), new OWNITEM(), new OWNITEM(), new OWNITEM() };

	/// <summary>
	/// The save, loaded from PlayerPrefs on first use. Setting null makes the next use load again.
	/// </summary>
	public static SAVEDATA data
	{
		get
		{
			if (save == null)
				GameSaveLoad.Load();
			return save;
		}
		set
		{
			save = value;
		}
	}

	public static int getKill()
	{
		return data.kill + data.kill_iap - data.kill_use;
	}

	public static void showMeKill(int delta)
	{
		data.kill += delta;
	}

	/// <summary>
	/// Adds bought kills; a negative value spends them.
	/// </summary>
	public static void showMeIapKill(int delta)
	{
		if (delta < 0)
			data.kill_use -= delta;
		else
			data.kill_iap += delta;
	}

	public static C_ROLESTARPLUS GetRoleStarPlus(int roleId)
	{
		return data.list_rolestar.Find(r => r.id == roleId);
	}

	/// <summary>
	/// 2 unlocked, 1 locked and the terms affordable now, 0 not affordable. Term type 0 is kills,
	/// 1 gold; a count of 0 costs nothing, any other type can't be paid.
	/// </summary>
	public static int CheckStageStatus(int[] term, int[] term_count, int id_mission)
	{
		if (data.list_stage.Contains(id_mission))
			return 2;
		int needKill = 0;
		int needGold = 0;
		for (int i = 0; i < term.Length; i++)
		{
			if (term_count[i] == 0)
				continue;
			if (term[i] == 0)
				needKill += term_count[i];
			else if (term[i] == 1)
				needGold += term_count[i];
			else
				return 0;
		}
		return (getKill() >= needKill && data.AllGold() >= needGold) ? 1 : 0;
	}

	/// <summary>
	/// Pays the terms (kills, or gold against AllGold) and marks the mission unlocked.
	/// </summary>
	public static void UnLockStage(int[] term, int[] term_count, int id_mission)
	{
		for (int i = 0; i < term.Length; i++)
		{
			if (term[i] == 0)
				showMeIapKill(-term_count[i]);
			else if (term[i] == 1)
				data.Show_me_gold(-term_count[i]);
		}
		if (!data.list_stage.Contains(id_mission))
			data.list_stage.Add(id_mission);
	}

	/// <summary>
	/// Spends one use of the selected role when it is held with a limited count.
	/// </summary>
	public static void UseRole()
	{
		OWNITEM role = data.list_role.Find(r => r.id == data.select_role);
		if (role != null && role.count > 0)
		{
			role.count--;
			if (role.count == 0)
				data.list_role.Remove(role);
		}
	}

	public virtual int AllGold()
	{
		return gold + gold_iap;
	}

	/// <summary>
	/// Adds earned or gift gold; a negative value spends, from earned gold first, then bought.
	/// </summary>
	public virtual void Show_me_gold(int delta)
	{
		gold += delta;
		if (gold < 0)
		{
			gold_iap += gold;
			gold = 0;
		}
	}

	public virtual void Show_me_Iapgold(int amount)
	{
		gold_iap += amount;
	}

	public virtual int HasRole(int roleId)
	{
		OWNITEM role = list_role.Find(r => r.id == roleId);
		return role == null ? 0 : role.count;
	}

	/// <summary>
	/// Grants a role: count -1 for good, N more uses otherwise. An owned role gets its star record.
	/// </summary>
	public virtual void UnLockRole(int roleId, int count)
	{
		Grant(list_role, roleId, count);
		if (GetRoleStarPlus(roleId) == null)
		{
			C_ROLESTARPLUS star = new C_ROLESTARPLUS();
			star.id = roleId;
			list_rolestar.Add(star);
		}
	}

	/// <summary>
	/// Ids of the heroes of that billing tier (PLAYERROLEINFO.tier) not owned yet.
	/// </summary>
	public virtual List<int> GetRemainHero(int tier)
	{
		List<int> list = new List<int>();
		foreach (PLAYERROLEINFO info in PLAYERROLEINFO.list)
		{
			if (info.tier == tier && HasRole(info.id) == 0)
				list.Add(info.id);
		}
		return list;
	}

	/// <summary>
	/// The seed's level record; a seed without one starts at level 1.
	/// </summary>
	public virtual CL_WEAPONLV GetSeedLv(int seedId)
	{
		CL_WEAPONLV seed = list_seed.Find(s => s.id == seedId);
		if (seed == null)
		{
			seed = new CL_WEAPONLV();
			seed.id = seedId;
			seed.lv = 1;
			list_seed.Add(seed);
		}
		return seed;
	}

	/// <summary>
	/// The owned item, or null when it is not owned.
	/// </summary>
	public virtual OWNITEM GetOwnItem(int itemId)
	{
		return list_item.Find(i => i.id == itemId);
	}

	public virtual bool HasWeapon(int weaponId)
	{
		return list_weapon.Contains(weaponId);
	}

	public virtual void BuyWeapon(int weaponId, int price)
	{
		if (!list_weapon.Contains(weaponId))
			list_weapon.Add(weaponId);
		Show_me_gold(-price);
	}

	/// <summary>
	/// Adds count of the item (-1 owns it for good) and spends price gold in all.
	/// </summary>
	public virtual void BuyItem(int itemId, int count, int price)
	{
		Grant(list_item, itemId, count);
		Show_me_gold(-price);
	}

	// Adds count to the entry of id (made when missing); -1 on either side owns it for good.
	private static void Grant(List<OWNITEM> list, int id, int count)
	{
		OWNITEM own = list.Find(o => o.id == id);
		if (own == null)
		{
			own = new OWNITEM(id, 0);
			list.Add(own);
		}
		own.count = (count < 0 || own.count < 0) ? -1 : own.count + count;
	}

	/// <summary>
	/// Spends used of the item, in the owned list and in its equip slot, so the stage's next
	/// ComputeUse compares against the lowered count.
	/// </summary>
	public virtual void UseItem(int itemId, int used)
	{
		OWNITEM item = GetOwnItem(itemId);
		if (item != null && item.count > 0)
		{
			item.count = Math.Max(0, item.count - used);
			if (item.count == 0)
				list_item.Remove(item);
		}
		foreach (OWNITEM slot in equip_item)
		{
			if (slot.id == itemId && slot.count >= 0)
			{
				slot.count = Math.Max(0, slot.count - used);
				break;
			}
		}
	}

	/// <summary>
	/// Refreshes each slot's count from the owned items and empties slots of items used up.
	/// </summary>
	public virtual void ReEquipItem()
	{
		foreach (OWNITEM slot in equip_item)
		{
			OWNITEM item = slot.id > 0 ? GetOwnItem(slot.id) : null;
			if (item == null)
			{
				slot.id = 0;
				slot.count = 0;
			}
			else
				slot.count = item.count;
		}
	}
}
