/*
 * Walks the lobby's map screen and store through Play script commands, then checks both the drawn
 * screen and what SAVEDATA and PlayerPrefs hold. ToMap opens the map screen from the hero screen
 * and drags through the map carousel; Line picks a single drawn line out of a screen dump. The
 * Gold pref stores plain gold and bought gold separated by a comma, and AllGold is their sum,
 * which is why gold and gold_iap are set separately.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Map select, unlock and go, and the store, and the rules they go through.
public class MapStoreTests
{
	// The hero screen's stage button, then the map carousel dragged one map on `maps` times.
	static string ToMap(int maps)
	{
		// The chosen mission is static, so it is cleared to keep an earlier test's choice from
		// carrying over.
		MISSIONINFO.choose_mission = null;
		Play.Do("call MenuBegin.StartToGo", "touch 710 30", "up");
		for (int i = 0; i < maps; i++)
			Play.Do("touch 400 350", "move 100 350", "up", "wait 1");
		return Play.Do("screen");
	}

	static string Line(string screen, string start)
	{
		// TrimEnd drops a trailing carriage return so that whole lines can be compared; null means
		// no line starts with the text.
		return screen.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(start));
	}

	[Fact]
	public void Map_select_unlock_and_go()
	{
		Play.Start();
		// Exactly the desert map's 1000 gold price, so its unlock leaves 0 and the next map cannot
		// be paid for.
		SAVEDATA.data.gold = 1000;
		SAVEDATA.GetRoleStarPlus(SAVEDATA.data.select_role).list_star.Add(101002);
		string map = ToMap(0);
		Assert.Contains("text 2 \"森林\"", map);
		// An unlocked map draws its go button in full colour; a locked one draws it at color 0.5.
		Assert.Equal("sprite ui_map 21 at 710,30 size 140x50", Line(map, "sprite ui_map 21 "));
		string score = Play.Do("touch 330 30", "up", "screen");
		Assert.Contains("sprite ui_lobby 1 ", score);
		Assert.DoesNotContain("sprite ui_map", score);
		Assert.Contains("sprite ui_role 4 ", Play.Do("touch 60 30", "up", "screen"));
		Play.Do("touch 710 30", "up");
		Assert.Contains("sprite ui_role 4 ", Play.Do("key Escape", "screen"));

		map = ToMap(1);
		Assert.Contains("text 2 \"沙漠\"", map);
		Assert.Contains("text 4 \"解锁需要1000金币\"", map);
		Assert.Contains("text 5 \"炎热的沙漠，敌人成群。\"", map);
		Assert.Contains("sprite ui_map 10 ", map);
		Assert.Contains("sprite ui_map 29 ", map);
		Assert.DoesNotContain("sprite ui_map 30 ", map);
		Assert.Contains("color 0.5", Line(map, "sprite ui_map 21 "));
		string unlocked = Play.Do("touch 680 180", "up", "screen");
		Assert.Contains("[audio] play unlock", unlocked);
		Assert.Equal("sprite ui_map 21 at 710,30 size 140x50", Line(unlocked, "sprite ui_map 21 "));
		Assert.Contains("text 1 \"0\"", unlocked);
		Assert.DoesNotContain("text 4 ", unlocked);
		Assert.Equal("101001,101002", PlayerPrefs.GetString("Stage"));
		Assert.Equal("0,0", PlayerPrefs.GetString("Gold"));

		// With no gold left, the next map's unlock opens the unlockMap window and saves the map id
		// under UnStageID instead of paying.
		string asked = Play.Do("touch 400 350", "move 100 350", "up", "wait 1", "touch 680 180", "up", "screen");
		Assert.Contains("windows=[unlockMap]", asked);
		Assert.Contains("unlockMapId=101003", asked);
		Assert.Equal(101003, PlayerPrefs.GetInt("UnStageID"));
		Assert.Contains("color 0.5", Line(asked, "sprite ui_map 21 "));
		string bought = Play.Do("call LobbyMap.unLockMap", "screen");
		Assert.Equal("sprite ui_map 21 at 710,30 size 140x50", Line(bought, "sprite ui_map 21 "));
		Assert.Equal("101001,101002,101003", PlayerPrefs.GetString("Stage"));

		// The go button loads the stage scene with the shown map as the chosen mission.
		Play.Do("touch 710 30", "up", "wait 1");
		Assert.Equal("Scene_Stage", Application.loadedLevelName);
		Assert.Equal(101003, MISSIONINFO.choose_mission.id_mission);
	}

	[Fact]
	public void Store_shows_the_counts_and_an_unpaid_buy_changes_nothing()
	{
		Play.Start();
		SAVEDATA.data.gold = 30;
		SAVEDATA.data.kill = 7;
		string store = Play.Do("call MenuBegin.StartToGo", "touch 580 30", "up", "screen");
		Assert.Contains("sprite ui_iap 15 ", store);
		Assert.Contains("text 0 \"7\"", store);
		Assert.Contains("text 1 \"30\"", store);
		Assert.Contains("windows=[shop]", store);
		// Store index 2 is the 5000Coin pack; unpaid, gold stays at 30 and no fantasy coins are
		// added.
		string buy = Play.Do("call LobbyIap.Buy 2", "frames 2", "screen");
		Assert.Contains("[billing] Pay 5000Coin -> FAIL", buy);
		Assert.Contains("text 1 \"30\"", buy);
		Assert.Equal(30, SAVEDATA.data.AllGold());
		Assert.Equal(0, PlayerPrefs.GetInt("FantasyCoins"));
		string back = Play.Do("touch 60 30", "up", "screen");
		Assert.Contains("windows=[]", back);
		Assert.Contains("sprite ui_role 4 ", back);
	}

	// Kills 100 and gold 50 held; CheckStageStatus on the terms, then UnLockStage when payable.
	[Theory]
	[InlineData(new[] { 0 }, new[] { 100 }, 1, 0, 50)]
	[InlineData(new[] { 0 }, new[] { 101 }, 0, 100, 50)]
	[InlineData(new[] { 1 }, new[] { 50 }, 1, 100, 0)]
	[InlineData(new[] { 1 }, new[] { 51 }, 0, 100, 50)]
	[InlineData(new[] { 0, 1 }, new[] { 100, 51 }, 0, 100, 50)]
	[InlineData(new[] { 0, 1 }, new[] { 0, 0 }, 1, 100, 50)]
	public void Stage_terms_in_kills_and_gold(int[] term, int[] count, int status, int killAfter, int goldAfter)
	{
		Play.Start();
		// Kills 100 and gold 20 + 30 = 50; terms 0 and 1 price kills and gold, status 1 is
		// payable, 0 too short, 2 already unlocked.
		SAVEDATA.data.kill = 100;
		SAVEDATA.data.gold = 20;
		SAVEDATA.data.gold_iap = 30;
		// Every term must be covered: [100, 51] has enough kills but one gold too few, so 0; zero
		// counts are payable and spend nothing.
		Assert.Equal(status, SAVEDATA.CheckStageStatus(term, count, 109999));
		if (status == 1)
		{
			SAVEDATA.UnLockStage(term, count, 109999);
			Assert.Equal(2, SAVEDATA.CheckStageStatus(term, count, 109999));
		}
		Assert.Equal(killAfter, SAVEDATA.getKill());
		Assert.Equal(goldAfter, SAVEDATA.data.AllGold());
	}

	[Fact]
	public void A_replay_mission_is_unlocked_and_paid_but_not_saved()
	{
		Play.Start();
		SAVEDATA.data.kill = 2000;
		SAVEDATA.data.gold = 2500;
		// Three drags reach a map that costs both 2000 kills and 2000 gold.
		Assert.Contains("text 4 \"解锁需要2000杀敌数和2000金币\"", ToMap(3));
		string unlocked = Play.Do("touch 680 180", "up", "screen");
		Assert.Equal("sprite ui_map 21 at 710,30 size 140x50", Line(unlocked, "sprite ui_map 21 "));
		Assert.Contains(102001, SAVEDATA.data.list_stage);
		Assert.Equal("2000,0,2000", PlayerPrefs.GetString("Kill"));
		// 2500 - 2000 leaves 500 plain gold, yet the Stage pref stays empty because this mission
		// is only added to the in-memory list.
		Assert.Equal("500,0", PlayerPrefs.GetString("Gold"));
		Assert.Equal("", PlayerPrefs.GetString("Stage"));
	}

	// Buy(string) of each store index, paid, twice: gold, fantasy coins, money spent, spin popups
	// and the first-time chip bonus of the flag.
	[Theory]
	[InlineData(0, 1000, 20, 8, 0, null)]
	[InlineData(1, 2000, 40, 16, 0, null)]
	[InlineData(2, 5000, 118, 29, 1, null)]
	[InlineData(3, 0, 60, 15, 0, "HeroChip")]
	[InlineData(4, 0, 120, 29, 1, "SuperHeroChip")]
	public void A_paid_store_buy_grants_by_flag(int index, int gold, int coins, int rmb, int spins, string chip)
	{
		Play.Start();
		Play.Do("call MenuBegin.StartToGo", "touch 580 30", "up");
		MMEgamePlugin.TestAnswer = MMEgamePlugin.RESULT.SUCCESS;
		// Each index is bought twice, so every total is doubled; bought gold lands in the second
		// part of the Gold pref.
		string paid = Play.Do("call LobbyIap.Buy " + index, "frames 1", "call LobbyIap.Buy " + index, "frames 1", "screen");
		Assert.Equal("0," + 2 * gold, PlayerPrefs.GetString("Gold"));
		Assert.Contains("text 1 \"" + 2 * gold + "\"", paid);
		Assert.Equal(2 * coins, PlayerPrefs.GetInt("FantasyCoins"));
		Assert.Contains("coins=" + 2 * coins + " ", paid);
		Assert.Equal(2 * rmb, PlayerPrefs.GetInt("SpentRMB"));
		// Only the 5000Coin and 120-coin buys raise the spin popup, once per buy.
		Assert.Equal(2 * spins, GameObject.Find("LuckySpin").GetComponent<LuckySpin>().popups);
		// The chip bonus is 10 after two buys, so it is granted on the first buy only.
		Assert.Equal(chip == "HeroChip" ? 10 : 0, PlayerPrefs.GetInt("HeroChip"));
		Assert.Equal(chip == "SuperHeroChip" ? 10 : 0, PlayerPrefs.GetInt("SuperHeroChip"));
	}
}
