/*
 * Drives the stage through the host's text commands and checks both the printed screen dumps and
 * the live state of ManagerStage, SAVEDATA and Time. ToHelp and ToPlay are the shared ways in, so
 * each test starts a fresh program with its own prefs file and depends only on the commands it
 * sends, in order. Every touch is paired with an up. Restarting with Play.Start(Play.Prefs) checks
 * what the stage wrote to PlayerPrefs, not just what it holds in memory.
 */
using UnityEngine;
using Xunit;

// The stage, reached from the map screen's go (map 101001, mission type 0).
public class StageTests
{
	/// <summary>
	/// Read fresh on every use, since a restart replaces the instance, as the restart test checks.
	/// </summary>
	static ManagerStage Stage => ManagerStage.self;

	// From the menu to the stage's help screen; `save` changes the fresh save first.
	static void ToHelp(System.Action save = null)
	{
		Play.Start();
		MISSIONINFO.choose_mission = null;
		// Runs after Play.Start, so SAVEDATA.data already holds the fresh save, and before the
		// stage is entered, so the stage sees the changed save.
		save?.Invoke();
		Play.Do("call MenuBegin.StartToGo", "wait 2", "touch 710 30", "up", "wait 1", "touch 710 30", "up", "wait 3");
	}

	// Help closed, the level group triggered, on to play.
	static void ToPlay(System.Action save = null)
	{
		ToHelp(save);
		// Closes the left and then the right help half, fires the level group's trigger by hand,
		// and waits for the stage to reach play.
		Play.Do("touch 135 270", "up", "touch 665 270", "up", "send LevelAI1 OnTriggerEnter", "wait 3");
	}

	[Fact]
	public void Help_level_play_pause_countdown_result_and_lobby()
	{
		ToHelp();
		string help = Play.Do("screen", "touch 400 50", "up", "screen");
		Assert.Contains("scene Scene_Stage", help);
		Assert.Contains("sprite ui_help 2 ", help);
		Assert.Contains("sprite ui_help 3 ", help);
		string level = Play.Do("touch 135 270", "up", "touch 665 270", "up");
		Assert.Contains("PlayerAI auto fire", level);
		Assert.Contains("NPCDropManager stage 0", level);
		Assert.Equal(EM_STAGESTATE.level, Stage.state);
		Assert.Contains("NPCDropManager level 1", Play.Do("send LevelAI1 OnTriggerEnter", "wait 3"));
		Assert.Equal(EM_STAGESTATE.play, Stage.state);
		// Set_Kill and Set_Gold add to the stage's counts, which show as text 1 and text 2.
		string play = Play.Do("call ManagerStage.Set_Kill 5", "call ManagerStage.Set_Gold 10", "screen");
		Assert.Contains("text 1 \"5\"", play);
		Assert.Contains("text 2 \"10\"", play);
		Assert.Contains("PlayerAI run", Play.Do("touch 755 50", "up"));
		// Opening the pause menu stops time and already writes the counts to the save, as the
		// SAVEDATA asserts show.
		string pause = Play.Do("touch 755 445", "up", "screen");
		Assert.Contains("sprite ui_stage 33 at 400,370", pause);
		Assert.Contains("sprite ui_stage 31 at 400,310", pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(5, SAVEDATA.data.kill);
		Assert.Equal(10, SAVEDATA.data.gold);
		// Resuming shows a countdown of 3, then 2 and 1 after each 0.5 wait, in the pausecd state;
		// two more seconds return play with timeScale 1.
		Assert.Contains("text 0 \"3\"", Play.Do("touch 400 370", "up", "screen"));
		Assert.Contains("text 0 \"2\"", Play.Do("wait 0.5", "screen"));
		Assert.Contains("text 0 \"1\"", Play.Do("wait 0.5", "screen"));
		Assert.Equal(EM_STAGESTATE.pausecd, Stage.state);
		Play.Do("wait 2");
		Assert.Equal(EM_STAGESTATE.play, Stage.state);
		Assert.Equal(1, Time.timeScale);
		// Totals add across calls: kills 5 + 7 = 12 and gold 10 + 3 = 13, shown as text 3 and text
		// 4 on the result screen and carried to the lobby.
		string result = Play.Do("call ManagerStage.Set_Kill 7", "call ManagerStage.Set_Gold 3", "call ManagerStage.GameOver", "wait 1", "screen");
		Assert.Contains("sprite ui_result 0 ", result);
		Assert.Contains("text 3 \"12\"", result);
		Assert.Contains("text 4 \"13\"", result);
		string lobby = Play.Do("touch 330 130", "up", "wait 1", "screen");
		Assert.Contains("scene Scene_Lobby", lobby);
		Assert.Contains("text 0 \"12\"", lobby);
		Assert.Contains("text 1 \"13\"", lobby);
		// Restarting on the same prefs file shows what was saved: the auto fire seen on entering
		// the level is stored as 1, along with 12 kills and 13 gold.
		Play.Start(Play.Prefs);
		Assert.Equal(1, SAVEDATA.data.autofire);
		Assert.Equal(12, SAVEDATA.data.kill);
		Assert.Equal(13, SAVEDATA.data.gold);
	}

	[Fact]
	public void Restart_on_the_pause_screen_reloads_the_stage()
	{
		ToPlay();
		ManagerStage before = Stage;
		// Restart is sprite 32 at 400,250 on the pause menu; pressing it builds a new ManagerStage
		// back at help and undoes the pause's timeScale of 0.
		Assert.Contains("sprite ui_stage 32 at 400,250", Play.Do("touch 755 445", "up", "screen"));
		Play.Do("touch 400 250", "up", "wait 1");
		Assert.NotSame(before, Stage);
		Assert.Equal(EM_STAGESTATE.help, Stage.state);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Help_closes_only_when_both_halves_are_closed()
	{
		ToHelp();
		// The left half is touched twice, which shows that a second touch neither brings it back
		// nor closes the other half.
		string left = Play.Do("touch 135 270", "up", "touch 135 270", "up", "screen");
		Assert.Equal(EM_STAGESTATE.help, Stage.state);
		Assert.DoesNotContain("sprite ui_help 0 ", left);
		Assert.Contains("sprite ui_help 1 ", left);
		Assert.DoesNotContain("sprite ui_help", Play.Do("touch 665 270", "up", "screen"));
		Assert.Equal(EM_STAGESTATE.level, Stage.state);
	}

	[Fact]
	public void Kills_count_only_in_play()
	{
		ToHelp();
		// Kills sent during help, during pause and after GameOver are dropped; only the 5 sent in
		// play stay in tmpData.
		Play.Do("call ManagerStage.Set_Kill 4");
		Assert.Equal(0, Stage.tmpData.kill);
		Play.Do("touch 135 270", "up", "touch 665 270", "up", "send LevelAI1 OnTriggerEnter", "wait 3", "call ManagerStage.Set_Kill 5");
		Assert.Equal(5, Stage.tmpData.kill);
		Play.Do("touch 755 445", "up", "call ManagerStage.Set_Kill 3");
		Assert.Equal(5, Stage.tmpData.kill);
		Play.Do("call ManagerStage.GameOver", "call ManagerStage.Set_Kill 3");
		Assert.Equal(5, Stage.tmpData.kill);
	}

	[Theory]
	[InlineData(false, 20, 0)]
	[InlineData(true, 0, 20)]
	public void Gold_is_scaled_by_the_rate_and_goes_to_a_pig_while_one_lives(bool pig, int stageGold, int pigGold)
	{
		ToPlay();
		// A live PigAI takes the gold instead of the stage. With goldRate 2, 10 becomes 20, which
		// goes to the stage when there is no pig and to the pig when there is one.
		PigAI pigAI = pig ? new GameObject("Pig").AddComponent<PigAI>() : null;
		Stage.tmpData.goldRate = 2;
		string shown = Play.Do("call ManagerStage.Set_Gold 10", "screen");
		Assert.Equal(stageGold, Stage.tmpData.gold);
		Assert.Contains("text 2 \"" + stageGold + "\"", shown);
		if (pig)
			Assert.Equal(pigGold, pigAI.gold);
	}

	[Fact]
	public void Gold_bonus_takes_an_integer_percentage_of_the_count()
	{
		ToPlay();
		// A wave bonus of 150 with arguments 7 and 3 must come to exactly 30 gold.
		ManagerEnemyWave.self.waveinfo_now.gold_bonus = 150;
		Play.Do("call ManagerStage.Set_GoldBonus 7 3");
		Assert.Equal(30, Stage.tmpData.gold);
	}

	[Fact]
	public void Each_save_adds_only_what_came_since_the_last_one()
	{
		ToPlay();
		Play.Do("call ManagerStage.Set_Kill 5", "call ManagerStage.Set_Gold 10", "touch 755 445", "up", "touch 400 370", "up", "wait 5");
		Play.Do("call ManagerStage.Set_Kill 3", "call ManagerStage.Set_Gold 4");
		// The host pause saves again after 3 more kills and 4 more gold. The save must hold 8 and
		// 14, not the 13 and 24 it would hold if the first 5 and 10 were added twice.
		Assert.Contains("[billing] bd_pause", Play.Do("pause", "resume"));
		Assert.Equal(EM_STAGESTATE.pause, Stage.state);
		Assert.Equal(8, SAVEDATA.data.kill);
		Assert.Equal(14, SAVEDATA.data.gold);
		Play.Start(Play.Prefs);
		Assert.Equal(8, SAVEDATA.data.kill);
		Assert.Equal(14, SAVEDATA.data.gold);
	}

	[Fact]
	public void Each_item_use_counts_once_over_two_pauses()
	{
		ToPlay(() =>
		{
			// Item 1005 with count 3 goes both into the owned list and into equip slot 2, which
			// the button at 680,50 uses.
			SAVEDATA.data.list_item.Add(new OWNITEM(1005, 3));
			SAVEDATA.data.equip_item[2] = new OWNITEM(1005, 3);
		});
		Assert.Contains("PlayerAI use item, left 2", Play.Do("touch 680 50", "up"));
		Play.Do("touch 755 445", "up");
		Assert.Equal(2, SAVEDATA.data.list_item.Find(x => x.id == 1005).count);
		// the button opens again as the gameplay's item cooldown would open it
		Play.Do("touch 400 370", "up", "wait 5", "call ManagerStage.ItemButton_Open");
		// A second use and pause leave 1 in both the list and the slot; 0 would mean the first use
		// was counted again.
		Assert.Contains("PlayerAI use item, left 1", Play.Do("touch 680 50", "up", "touch 755 445", "up"));
		Assert.Equal(1, SAVEDATA.data.list_item.Find(x => x.id == 1005).count);
		Assert.Equal(1, SAVEDATA.data.equip_item[2].count);
	}

	[Fact]
	public void The_item_button_is_grey_and_does_nothing_at_count_0()
	{
		ToPlay();
		string play = Play.Do("touch 680 50", "up", "screen");
		// With nothing in slot 2 the button is drawn grey (0.5), and a touch uses nothing.
		Assert.Contains("sprite ui_stage 8 at 680,50 size 70x70 color 0.5,0.5,0.5,1", play);
		Assert.DoesNotContain("use item", play);
		Assert.Equal(0, Stage.tmpData.equip_item[2].count);
	}

	[Fact]
	public void Paid_double_gold_doubles_the_gold_and_is_not_offered_again()
	{
		ToPlay();
		Play.Do("call ManagerStage.Set_Gold 10");
		// The button at 560,445 opens the paid offer. TestAnswer makes the payment succeed, and
		// one frame lets that answer take effect.
		Assert.Contains("sprite ChinaMobile 0 ", Play.Do("touch 560 445", "up", "screen"));
		MMEgamePlugin.TestAnswer = MMEgamePlugin.RESULT.SUCCESS;
		string paid = Play.Do("touch 400 128", "up", "frames 1", "screen");
		Assert.DoesNotContain("sprite ChinaMobile", paid);
		Assert.Contains("text 2 \"20\"", paid);
		Assert.Equal(2, Stage.tmpData.goldRate);
		Assert.Equal(20, SAVEDATA.data.gold);
		// After paying, touching 560,445 again shows neither the offer nor sprite 59, and the
		// stage stays in play.
		string again = Play.Do("touch 400 370", "up", "wait 5", "touch 560 445", "up", "screen");
		Assert.Equal(EM_STAGESTATE.play, Stage.state);
		Assert.DoesNotContain("sprite ui_stage 59 ", again);
		Assert.DoesNotContain("sprite ChinaMobile", again);
	}
}
