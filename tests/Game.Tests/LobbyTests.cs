/*
 * Drives the lobby's hero screen through Play script commands (touches, drags, keys and calls) and
 * reads private lobby state through reflection, ManagerLobby's State and LobbyRole's groupmove. It
 * covers moving between lobby screens, the hero carousel's snapping, unlocking heroes with kills,
 * gold or chips, and SAVEDATA's per-role use counts, where -1 means owned for good and 0 not
 * owned. Most tests begin with Play.Start, and Play.Start(Play.Prefs) restarts from the saved
 * prefs so that a test can check what was persisted.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	/// <summary>
	/// Flags for reading private instance fields; the field names passed with them must match the
	/// game classes exactly or GetField returns null.
	/// </summary>
	const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;

	static EM_LobbyState State()
	{
		// Reads the lobby's private State field, since the current screen has no public getter
		// used here.
		return (EM_LobbyState)typeof(ManagerLobby).GetField("State", Own).GetValue(ManagerLobby.self);
	}

	static string Press(int x, int y)
	{
		// One press-and-release at x, y followed by a dump of what is drawn.
		return Play.Do("touch " + x + " " + y, "up", "screen");
	}

	static void Lobby()
	{
		// A fresh start that goes straight into the lobby's hero screen.
		Play.Start();
		Play.Do("call MenuBegin.StartToGo");
	}

	[Fact]
	public void Menu_opens_the_lobby_the_store_and_the_gift_packs()
	{
		Play.Start();
		string s = Play.Do("call MenuBegin.StartToGo", "screen");
		Assert.Contains("scene Scene_Lobby", s);
		Assert.DoesNotContain("xception", s);
		Assert.Equal(EM_LobbyState.role, State());
		Assert.Contains("text 2 \"新兵\"", s);
		Play.Start();
		s = Play.Do("call MenuBegin.IapToGO", "screen");
		Assert.Equal(EM_LobbyState.iap, State());
		Assert.Contains("windows=[shop]", s);
		Play.Start();
		s = Play.Do("call MenuBegin.giftPackToGO", "screen");
		Assert.Contains("windows=[pack] lobbyTouchLocked=True", s);
		Assert.True(PanelGiftPack.self != null);
	}

	[Fact]
	public void Hero_screen_buttons_open_each_screen_and_back_returns()
	{
		Play.Start();
		// 7 kills and 9 gold, which every lobby screen shows as texts 0 and 1.
		SAVEDATA.showMeIapKill(7);
		SAVEDATA.data.Show_me_gold(9);
		Play.Do("call MenuBegin.StartToGo");
		// The top bar's buttons at y 30 each open one screen, and the back button at 60,30 returns
		// to the hero screen.
		foreach (var b in new (int x, EM_LobbyState state)[] { (200, EM_LobbyState.item), (330, EM_LobbyState.weapon),
			(460, EM_LobbyState.upgrade), (580, EM_LobbyState.iap), (710, EM_LobbyState.map) })
		{
			string s = Press(b.x, 30);
			Assert.Equal(b.state, State());
			Assert.Matches("sprite ui_[a-z]+ 1 at 60,30", s);
			Assert.Contains("text 0 \"7\"", s);
			Assert.Contains("text 1 \"9\"", s);
			Assert.DoesNotContain("sprite ui_role", s);
			Assert.Contains("sprite ui_role 2 ", Press(60, 30));
			Assert.Equal(EM_LobbyState.role, State());
		}
		// 710 opens the map screen, where the button at 330 leads to the score screen rather than
		// weapons.
		Press(710, 30);
		Press(330, 30);
		Assert.Equal(EM_LobbyState.score, State());
		Play.Do("key Escape");
		Assert.Equal(EM_LobbyState.role, State());
		// The request is only applied on the next frame, so the state is still role until "frames
		// 1" has run.
		ManagerLobby.onGoToIap(0);
		Assert.Equal(EM_LobbyState.role, State());
		Play.Do("frames 1");
		Assert.Equal(EM_LobbyState.iap, State());
		// The first back leaves the store for the hero screen; the second leaves the lobby for the
		// main menu.
		Press(60, 30);
		Press(60, 30);
		Assert.Equal("Scene_MainMenu", Application.loadedLevelName);
		// Escape on the hero screen also returns to the main menu.
		Play.Do("call MenuBegin.StartToGo", "key Escape");
		Assert.Equal("Scene_MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Drag_selects_the_next_hero_and_enough_kills_unlock_it()
	{
		Play.Start();
		// 3500 kills against hero 1's price of 3000, which leaves 500 after the unlock, as text 0
		// shows.
		SAVEDATA.showMeIapKill(3500);
		Play.Do("call MenuBegin.StartToGo");
		string s = Play.Do("touch 400 350", "move 100 350", "up", "wait 1", "screen");
		Assert.Contains("text 2 \"狙击手\"", s);
		Assert.Contains("text 3 \"射击型 英雄碎片拥有数:0\"", s);
		Assert.Contains("text 4 \"[开启需要3000杀敌数]\"", s);
		Assert.Contains("sprite ui_role 10 ", s);
		Assert.Contains("sprite icon_role00 2 at 400,350", s);
		s = Play.Do("touch 680 180", "up", "screen");
		Assert.Contains("[audio] play unlock", s);
		Assert.DoesNotContain("sprite ui_role 10 ", s);
		Assert.Contains("text 0 \"500\"", s);
		Play.Start(Play.Prefs);
		Assert.Equal(-1, SAVEDATA.data.HasRole(6030001));
		Assert.Equal(500, SAVEDATA.getKill());
		Assert.Equal(6030001, SAVEDATA.data.select_role);
	}

	// dis_move_check is half the first hero's width (95 px), blank 210 px.
	[Theory]
	[InlineData(5, -94, 5)]
	[InlineData(5, -96, 6)]
	[InlineData(5, 96, 4)]
	[InlineData(5, -306, 7)]
	[InlineData(5, 516, 2)]
	[InlineData(15, -600, 16)]
	[InlineData(1, 600, 0)]
	public void Carousel_snaps_by_half_a_sprite_and_clamps(int from, float dis, int to)
	{
		// The carousel is reached through LobbyRole's private groupmove field.
		Lobby();
		GUIGroupMove g = (GUIGroupMove)typeof(LobbyRole).GetField("groupmove", Own).GetValue(LobbyRole.self);
		Assert.Equal(95, g.dis_move_check);
		// A drag shorter than 95 px stays put, past it moves one hero, and each further 210 px
		// moves one more: -306 is 96 + 210, so two steps, and 516 passes 95 + 210 + 210, so three
		// steps back to 2.
		g.GoTo(from);
		g.DragDown();
		g.DragUp(dis);
		// Long drags clamp to the ends: -600 from 15 stops at 16 and 600 from 1 stops at 0.
		Assert.Equal(to, g.now_idx);
		Assert.Equal(from != to, g.IsDifference());
	}

	[Fact]
	public void Carousel_GoTo_centres_the_hero()
	{
		Lobby();
		GUIGroupMove g = (GUIGroupMove)typeof(LobbyRole).GetField("groupmove", Own).GetValue(LobbyRole.self);
		// The wait lets the move finish, so the hero's sprite ends exactly at the check position.
		g.GoTo(16);
		Play.Do("wait 1");
		Assert.Equal(16, g.now_idx);
		Assert.Equal(g.pic_check_pos.x, g.list_sprite[16].GetPos().x);
		g.GoTo(3);
		Play.Do("wait 1");
		Assert.Equal(3, g.now_idx);
		Assert.Equal(g.pic_check_pos.x, g.list_sprite[3].GetPos().x);
	}

	[Theory]
	[InlineData(-1, false, true, false, true)]
	[InlineData(0, true, false, true, false)]
	[InlineData(2, true, true, false, true)]
	public void Check_UnLock_by_count(int count, bool unlockOn, bool stageOn, bool lockShown, bool selected)
	{
		Lobby();
		PLAYERROLEINFO info = PLAYERROLEINFO.list[1];
		// Count 0 adds no entry, so the hero is simply not owned; -1 is owned for good and 2 means
		// two uses.
		if (count != 0)
			SAVEDATA.data.list_role.Add(new OWNITEM(info.id, count));
		Assert.Equal(count, LobbyRole.self.Check_UnLock(info));
		Assert.Equal(unlockOn, LobbyRole.self.buttonTouch.GetSwitch((int)LobbyRole.EM_UITouch.unlock));
		Assert.Equal(stageOn, LobbyRole.self.buttonTouch.GetSwitch((int)LobbyRole.EM_UITouch.stage));
		Assert.Equal(lockShown, Play.Do("screen").Contains("sprite ui_role 10 "));
		// A hero that is not owned leaves the selection on 6040001, the hero owned from the start.
		Assert.Equal(selected ? info.id : 6040001, SAVEDATA.data.select_role);
	}

	static int Left(int term)
	{
		// Term 0 is kills, 1 gold, 99 hero chips and anything else super hero chips, each read
		// where that price is taken from.
		return term == 0 ? SAVEDATA.getKill() : term == 1 ? SAVEDATA.data.AllGold()
			: PlayerPrefs.GetInt(term == 99 ? "HeroChip" : "SuperHeroChip");
	}

	// Hero 1 costs 3000 kills (as gold when its term is 1), hero 9 25 hero chips, hero 13 50 super chips.
	[Theory]
	[InlineData(1, 0, 3000, true, "[audio] play unlock")]
	[InlineData(1, 0, 2999, false, "sprite ChinaMobile 0 ")]
	[InlineData(1, 1, 3000, true, "[audio] play unlock")]
	[InlineData(1, 1, 2999, false, "sprite ChinaMobile 0 ")]
	[InlineData(9, 99, 25, true, "[audio] play unlock")]
	[InlineData(9, 99, 24, false, "windows=[heroChip]")]
	[InlineData(13, 100, 50, true, "[audio] play unlock")]
	[InlineData(13, 100, 49, false, "windows=[superHeroChip]")]
	public void UnLock_spends_the_price_or_asks_for_more(int idx, int term, int have, bool owned, string shown)
	{
		Lobby();
		PLAYERROLEINFO info = PLAYERROLEINFO.list[idx];
		int was = info.unlock_term;
		// The list entry is static and shared, so its term is changed only for this test and
		// restored in the finally block.
		info.unlock_term = term;
		try
		{
			if (term == 0)
				SAVEDATA.showMeIapKill(have);
			else if (term == 1)
				SAVEDATA.data.Show_me_gold(have);
			else
				PlayerPrefs.SetInt(term == 99 ? "HeroChip" : "SuperHeroChip", have);
			// Each holding equals the price exactly or falls one short, so a paid unlock leaves 0
			// and an unpaid one leaves the holding untouched.
			LobbyRole.self.SelectRole(idx);
			LobbyRole.self.UnLock(true);
			Play.Do("frames 1", "screen");
			Assert.Contains(shown, Play.Log.ToString());
			Assert.Equal(owned ? -1 : 0, SAVEDATA.data.HasRole(info.id));
			Assert.Equal(owned ? 0 : have, Left(term));
			// A saved hero that is owned for good appears in the OwnRole pref as its id followed
			// by ":-1".
			Assert.Equal(owned, PlayerPrefs.GetString("OwnRole").Contains(info.id + ":-1"));
		}
		finally
		{
			info.unlock_term = was;
		}
	}

	[Theory]
	[InlineData(0, 3, 3)]
	[InlineData(2, 3, 5)]
	[InlineData(2, -1, -1)]
	[InlineData(-1, 3, -1)]
	public void UnLockRole_adds_uses_or_owns_for_good(int before, int add, int after)
	{
		Play.Start(toMenu: false);
		if (before != 0)
			SAVEDATA.data.list_role.Add(new OWNITEM(6030001, before));
		// Uses add up (0 + 3 = 3, 2 + 3 = 5); adding -1 owns the hero for good, and a hero already
		// owned for good stays at -1 whatever is added.
		SAVEDATA.data.UnLockRole(6030001, add);
		Assert.Equal(after, SAVEDATA.data.HasRole(6030001));
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(1, 0)]
	[InlineData(-1, -1)]
	public void UseRole_spends_one_use_of_the_selected_role(int before, int after)
	{
		Play.Start(toMenu: false);
		// On a fresh start the default hero is owned for good and hero 6030001 not at all.
		Assert.Equal(-1, SAVEDATA.data.HasRole(6040001));
		Assert.Equal(0, SAVEDATA.data.HasRole(6030001));
		SAVEDATA.data.list_role.Add(new OWNITEM(6030001, before));
		SAVEDATA.data.select_role = 6030001;
		// One use is taken from the selected hero (2 to 1, 1 to 0), but -1 is left as it is.
		SAVEDATA.UseRole();
		Assert.Equal(after, SAVEDATA.data.HasRole(6030001));
	}
}
