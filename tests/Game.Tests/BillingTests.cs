// The beginner gift, the gift packs and the billing panel (ChinaMobileTool).
using System.Linq;
using UnityEngine;
using Xunit;

public class BillingTests
{
	/// <summary>
	/// Looks up sprite i of the image list registered under that name; the pack tests read the
	/// button sprites' colours through it.
	/// </summary>
	static GM2GUITouchAI Sprite(string list, int i) => ImageLoad.self.Get_Mgrinfo(list).list_sprite[i];

	[Fact]
	public void Beginner_gift_unpaid_unlocks_the_lobby_and_grants_nothing()
	{
		Play.Start();
		Play.Do("call MenuBegin.giftPackToGO");
		// No TestAnswer is set after Play.Start here, so the pay logs FAIL, yet the window still
		// closes and the lobby touch lock is released while nothing is granted.
		string log = Play.Do("call PanelGiftBeginner.OnBuyBeginnerToGo", "screen");
		Assert.Contains("[billing] Pay NewUserPackage -> FAIL", log);
		Assert.Contains("UIManager beginner window closed", log);
		Assert.Contains("lobbyTouchLocked=False", log);
		Assert.Equal(0, SAVEDATA.data.AllGold());
		Assert.Null(SAVEDATA.data.GetOwnItem(1000));
		Assert.False(Global.isGetBeginnerGift);
	}

	[Fact]
	public void Beginner_gift_paid_grants_saves_the_flag_and_goes_to_the_lobby()
	{
		Play.Start();
		// Set after Play.Start, as in every paid test in this file, so that this run's pay is
		// answered SUCCESS.
		MMEgamePlugin.TestAnswer = MMEgamePlugin.RESULT.SUCCESS;
		Play.Do("call PanelGiftBeginner.OnBuyBeginnerToGo");
		Assert.Contains(MyTips.GetTip(44), AlertViewPlugin.Current);
		// Button 0 dismisses the success tip; the lobby scene is checked only after that.
		Play.Do("alert 0");
		Assert.Equal("Scene_Lobby", Application.loadedLevelName);
		// Restarting from the saved prefs makes the checks below read what was persisted, not what
		// is still in memory.
		Play.Start(Play.Prefs);
		Assert.True(Global.isGetBeginnerGift);
		// The beginner gift is worth 500 gold, one item 1000, two of item 1005 and one item 1001.
		Assert.Equal(500, SAVEDATA.data.AllGold());
		Assert.Equal(1, SAVEDATA.data.GetOwnItem(1000).count);
		Assert.Equal(2, SAVEDATA.data.GetOwnItem(1005).count);
		Assert.Equal(1, SAVEDATA.data.GetOwnItem(1001).count);
	}

	[Fact]
	public void Gift_packs_unpaid_turn_the_buttons_back_on_and_grant_nothing()
	{
		Play.Start();
		string log = Play.Do("call PanelGiftPack.OnGiftPackToGo Item", "call PanelGiftPack.OnGiftPackToGo Summon",
			"call PanelGiftPack.OnGiftPackToGo Kevin", "call PanelGiftPack.OnGiftPackToGo Bob");
		Assert.Contains("[billing] Pay 5000Coin -> FAIL", log);
		Assert.Contains("[billing] Pay WudiHero -> FAIL", log);
		// Each unpaid pack logs "state : 1," once; splitting on it gives one more piece than there
		// are matches, so 4 packs give 5 pieces, minus one.
		Assert.Equal(4, log.Split("state : 1,").Length - 1);
		// All five pack buttons, 0 to 4, end up switched back on after the four failures.
		for (int i = 0; i < 5; i++)
			Assert.True(PanelGiftPack.self.buttonTouch.GetSwitch(i));
		Assert.Empty(SAVEDATA.data.list_item);
		Assert.Equal(0, SAVEDATA.data.HasRole(6030003));
		Assert.False(SAVEDATA.data.HasWeapon(3020004));
		Assert.Null(AlertViewPlugin.Current);
	}

	// items: owned after the pay; grey: the pack sprites greyed (sprite i is button i - 1).
	[Theory]
	[InlineData("Item", 45, "1000 1001 1002 1004 1005 1006 1007 1008 1009 1010 1011 1012 1013 1014 1015", 0, "")]
	[InlineData("Summon", 46, "502 510", 0, "2")]
	[InlineData("Kevin", 47, "", 6030003, "3 4")]
	[InlineData("Bob", 48, "", 6030004, "3 4")]
	public void A_paid_gift_pack_grants_saves_and_greys_its_button(string pack, int tip, string items, int role, string grey)
	{
		Play.Start();
		MMEgamePlugin.TestAnswer = MMEgamePlugin.RESULT.SUCCESS;
		Play.Do("call PanelGiftPack.OnGiftPackToGo " + pack);
		Assert.Contains(MyTips.GetTip(tip), AlertViewPlugin.Current);
		// RemoveEmptyEntries turns an empty grey string into an empty array, so the Item row
		// expects no grey sprite.
		int[] greyed = grey.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
		// Sprites 2 to 4 belong to buttons 1 to 3; a greyed sprite goes with its button switched
		// off, e.g. Kevin greys 3 and 4, so buttons 2 and 3 are off and button 1 stays on.
		for (int i = 2; i <= 4; i++)
		{
			Assert.Equal(greyed.Contains(i), Sprite("GiftPack", i).GetColor() == Color.gray);
			Assert.Equal(!greyed.Contains(i), PanelGiftPack.self.buttonTouch.GetSwitch(i - 1));
		}
		// Saved: a restart owns the grants, and the panel greys the same packs from the save.
		Play.Start(Play.Prefs);
		int[] owned = items.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
		Assert.Equal(owned.OrderBy(i => i), SAVEDATA.data.list_item.Select(i => i.id).OrderBy(i => i));
		// Item pack grants have count 1 and Summon grants count -1; the hero packs grant no items,
		// so Assert.All passes on the empty list.
		Assert.All(SAVEDATA.data.list_item, i => Assert.Equal(pack == "Item" ? 1 : -1, i.count));
		if (role != 0)
			Assert.Equal(-1, SAVEDATA.data.HasRole(role));
		// Weapon 3020004 comes with either hero pack and with neither of the other two.
		Assert.Equal(role != 0, SAVEDATA.data.HasWeapon(3020004));
		for (int i = 2; i <= 4; i++)
			Assert.Equal(greyed.Contains(i), Sprite("GiftPack", i).GetColor() == Color.gray);
	}

	[Fact]
	public void A_locked_kill_hero_with_too_few_kills_opens_the_billing_panel_and_pays_unpaid()
	{
		Play.Start();
		// Dragging from x 400 to 100 moves the carousel on to the next hero; the waits let the
		// move settle before the unlock button is pressed.
		Play.Do("call MenuBegin.StartToGo", "wait 2", "touch 400 350", "move 100 350", "up", "wait 2");
		string shown = Play.Do("touch 680 180", "up", "screen");
		// With too few kills the unlock opens the billing panel centred on the screen, on the
		// topmost layer, with the hero's panel texture, and locks all other touches.
		Assert.Contains("sprite ChinaMobile 0 at 400,240 ", shown);
		Assert.Equal(GUIManager.Layers.BLACKEST, ImageLoad.self.Get_Mgrinfo("ChinaMobile").guimgr.LayerNumber);
		Assert.Equal("panelQiangliHero", ChinaMobileTool.self.mat.mainTexture.name);
		Assert.True(ButtonTouch.lockTouch);
		// 400,128 is the panel's pay button; the unpaid answer closes the panel and unlocks touch
		// again.
		string paid = Play.Do("touch 400 128", "up", "screen");
		Assert.Contains("[billing] Pay QiangliHero -> FAIL", paid);
		Assert.DoesNotContain("sprite ChinaMobile", paid);
		Assert.False(ButtonTouch.lockTouch);
		// HasRole 0 means the hero is still not owned.
		Assert.Equal(0, SAVEDATA.data.HasRole(6030001));
	}

	// Button 0 closes (fail callback, SDK not asked); button 1 asks the SDK and keeps the panel up
	// with the pay button off until the answer, then unpaid runs the fail callback; with no pay
	// name button 1 succeeds without the SDK.
	[Theory]
	[InlineData(604, 364, "1000Coin", 1, 0, false)]
	[InlineData(400, 128, "1000Coin", 1, 0, true)]
	[InlineData(400, 128, null, 0, 1, false)]
	public void The_billing_panel_buttons(int x, int y, string payName, int fails, int successes, bool asked)
	{
		Play.Start();
		int failed = 0, succeeded = 0;
		// Show returns true when it puts the panel up; the two lambdas only count which callback
		// runs.
		Assert.True(ChinaMobileTool.self.Show("panel1000Coin", payName, "gold1000", c => succeeded++, () => failed++));
		Play.Do("touch " + x + " " + y);
		// The release is sent to EngineHost directly and one frame run, so the panel can be
		// inspected before "frames 2" lets the SDK answer through.
		EngineHost.Touch(0, new Vector2(x, y), TouchPhase.Ended);
		EngineHost.Frame();
		// True only for the pay button with a pay name: the panel is still visible and its pay
		// button is off while the SDK is being asked.
		Assert.Equal(asked, ChinaMobileTool.self.sprite.IsVisible() && !ChinaMobileTool.self.buttonTouch.GetSwitch(1));
		Play.Do("frames 2");
		Assert.Equal(asked, Play.Log.ToString().Contains("[billing] Pay 1000Coin -> FAIL"));
		Assert.Equal(fails, failed);
		Assert.Equal(successes, succeeded);
		Assert.False(ChinaMobileTool.self.sprite.IsVisible());
		Assert.False(ButtonTouch.lockTouch);
	}

	[Theory]
	[InlineData(1000, "1000Coin")]
	[InlineData(1001, "2000Coin")]
	[InlineData(2000, "2000Coin")]
	[InlineData(2001, "5000Coin")]
	public void BuyGold_by_shortfall_shows_the_smallest_pack_that_covers_it(int shortfall, string payName)
	{
		Play.Start();
		// The smallest pack not below the shortfall is chosen: 1000 fits 1000Coin, 1001 needs
		// 2000Coin, 2001 needs 5000Coin.
		ChinaMobileTool.BuyGold(shortfall, c => { });
		Assert.Equal("panel" + payName, ChinaMobileTool.self.mat.mainTexture.name);
		// Pressing the pay button logs the chosen pay name whatever the answer.
		Assert.Contains("[billing] Pay " + payName + " ", Play.Do("touch 400 128", "up"));
	}

	// An exact size pays with no panel (Close skipped: the panel was never built); an unknown one
	// pays nothing.
	[Theory]
	[InlineData("1000", "1000Coin", "gold1000")]
	[InlineData("2000", "2000Coin", "gold2000")]
	[InlineData("5000", "5000Coin", "gold5000")]
	[InlineData("60", "FantasyCoin60", "FantasyCoins60")]
	[InlineData("120", "FantasyCoin120", "FantasyCoins120")]
	[InlineData("7", null, null)]
	public void BuyGold_by_exact_size_pays_directly(string size, string payName, string commodity)
	{
		Play.Start();
		MMEgamePlugin.TestAnswer = MMEgamePlugin.RESULT.SUCCESS;
		string got = null;
		// For the unknown size "7" the callback never runs, so got stays null, matching the null
		// commodity.
		ChinaMobileTool.BuyGold(size, c => got = c);
		Play.Do("frames 2");
		Assert.Equal(commodity, got);
		Assert.Equal(payName != null, Play.Log.ToString().Contains("[billing] Pay "));
		if (payName != null)
			Assert.Contains("[billing] Pay " + payName + " -> SUCCESS", Play.Log.ToString());
		// No ChinaMobile image list exists, which shows the panel was never built for a direct
		// pay.
		Assert.Null(ImageLoad.self.Get_Mgrinfo("ChinaMobile"));
	}
}
