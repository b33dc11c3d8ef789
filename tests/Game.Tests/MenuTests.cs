// The main menu's help, quit, options and gift code, and the rules they
// rest on (ConfigActiveCode.CheckCode, the menu's switching between begin and help).
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string Begin = "sprite menu00 1 ";
	const string Help = "sprite tutorials 0 ";

	[Fact]
	public void Job2_help_opens_and_back_or_escape_returns_to_begin()
	{
		Play.Start();
		string help = Play.Do("touch 740 60", "up", "screen");
		Assert.Contains(Help, help);
		Assert.DoesNotContain(Begin, help);
		string back = Play.Do("touch 60 435", "up", "screen");
		Assert.Contains(Begin, back);
		Assert.DoesNotContain(Help, back);
		Assert.Contains(Help, Play.Do("touch 740 60", "up", "screen"));
		string escape = Play.Do("key Escape", "screen");
		Assert.Contains(Begin, escape);
		Assert.DoesNotContain(Help, escape);
		Assert.DoesNotContain("xception", Play.Log.ToString());
	}

	// On the help screen only its CheckButton runs: a release on any enabled button (here the quit
	// rect) returns to begin without acting; a release off the button pressed stays on help.
	[Theory]
	[InlineData(true, "touch 740 420", "up")]
	[InlineData(false, "touch 60 435", "move 400 240", "up")]
	public void Help_returns_to_begin_on_a_release_on_the_pressed_button(bool toBegin, params string[] input)
	{
		Play.Start();
		Play.Do("touch 740 60", "up");
		Play.Do(input);
		string screen = Play.Do("screen");
		Assert.Equal(toBegin, screen.Contains(Begin));
		Assert.Equal(!toBegin, screen.Contains(Help));
		Assert.False(EngineHost.QuitRequested);
	}

	// The program as started from the command line: the host loop stops after the exit, so the
	// script's last `screen` is never read.
	[Theory]
	[InlineData("touch 740 420", "up")]
	[InlineData("call MenuBegin.ExitToGo")]
	public void Job3_quit_calls_the_billing_exit_and_the_program_ends(params string[] input)
	{
		Play.Start(toMenu: false);
		string script = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		File.WriteAllLines(script, new[] { "wait 10" });
		File.AppendAllLines(script, input);
		File.AppendAllLines(script, new[] { "screen" });
		Assert.Equal(0, Host.Main(new[] { "--prefs", Play.Prefs, script }));
		string log = Play.Log.ToString();
		Assert.Contains("[billing] callExit", log);
		Assert.DoesNotContain("> screen", log);
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void Job4_options_reach_sound_and_save_and_the_next_start_sends_them_to_the_ui_root()
	{
		Play.Start();
		Play.Do("call MenuOption.Set_SaveOption 0.3|0.6");
		Assert.Equal(0.3f, SoundPlay.Self.GetComponent<AudioSource>().volume);
		Assert.Equal(0.6f, (float)typeof(SoundPlay).GetField("vol_sound", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SoundPlay.Self));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("VolMusic"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("VolSound"));
		Play.Start(Play.Prefs);
		Assert.Equal(0.3f, SoundManager.vol_music);
		Assert.Equal(0.6f, SoundManager.vol_sound);
		Assert.Contains("ui coins=0 vol=0.6|0.3 ", Play.Do("screen"));
	}

	// Button 12 opens the code panel, its button 1 the text dialog.
	static string EnterCode(string answer)
	{
		Play.Do("touch 70 70", "up", "touch 400 140", "up");
		Assert.Contains(MyTips.GetTip(40), AlertViewPlugin.Current);
		return Play.Do(answer, "screen");
	}

	[Fact]
	public void Job5_a_valid_code_grants_once_a_save()
	{
		Play.Start();
		string panel = Play.Do("touch 70 70", "up", "screen");
		Assert.Contains("sprite ActiveCode 0 at 400,240", panel);
		string closed = Play.Do("touch 565 355", "up", "screen");
		Assert.DoesNotContain("sprite ActiveCode", closed);
		Assert.False(ButtonTouch.lockTouch);
		Assert.Null(AlertViewPlugin.Current);

		string granted = EnterCode("alert 0 1000005");
		Assert.Contains("dialog  | " + MyTips.GetTip(44), granted);
		Assert.DoesNotContain("sprite menu00 4 ", granted);
		Assert.Equal(2000, SAVEDATA.data.AllGold());
		Assert.Equal(1, SAVEDATA.data.GetOwnItem(1000).count);
		Assert.Equal("1000005", PlayerPrefs.GetString("ActiveCode"));

		Play.Start(Play.Prefs);
		Assert.Equal(2000, SAVEDATA.data.AllGold());
		Assert.Contains("dialog  | " + MyTips.GetTip(41), EnterCode("alert 0 1000005"));
		Assert.Equal(2000, SAVEDATA.data.AllGold());
		Assert.Equal(1, SAVEDATA.data.GetOwnItem(1000).count);
	}

	[Theory]
	[InlineData("alert 0 1234567")]
	[InlineData("alert 0")]
	[InlineData("alert 1 1000005")]
	public void Job5_a_wrong_empty_or_cancelled_code_grants_nothing(string answer)
	{
		Play.Start();
		string screen = EnterCode(answer);
		if (answer.StartsWith("alert 0"))
			Assert.Contains("dialog  | " + MyTips.GetTip(41), screen);
		else
			Assert.DoesNotContain("dialog", screen);
		Assert.Contains("sprite menu00 4 ", screen);
		Assert.Equal(0, SAVEDATA.data.AllGold());
		Assert.Null(SAVEDATA.data.GetOwnItem(1000));
		Assert.Equal("", ConfigActiveCode.GetCode());
	}

	// Seven digits, the two ends excluded, digits weighted 9 down to 3 summing to a multiple of 8;
	// anything that is not a whole number is refused before the sum.
	[Theory]
	[InlineData("1000005", true)]
	[InlineData("1000007", false)]
	[InlineData("1000000", false)]
	[InlineData("9999999", false)]
	[InlineData("10000002", false)]
	[InlineData("1000005x", false)]
	[InlineData("", false)]
	public void CheckCode_accepts_a_seven_digit_code_with_the_weighted_sum(string code, bool ok)
	{
		ConfigActiveCode.SetCode("");
		Assert.Equal(ok, ConfigActiveCode.CheckCode(code));
		Assert.Equal(ok ? code : "", ConfigActiveCode.GetCode());
	}

	[Fact]
	public void CheckCode_refuses_a_second_claim()
	{
		ConfigActiveCode.SetCode("");
		Assert.True(ConfigActiveCode.CheckCode("1000011"));
		Assert.False(ConfigActiveCode.CheckCode("1000005"));
		Assert.Equal("1000011", ConfigActiveCode.GetCode());
	}
}
