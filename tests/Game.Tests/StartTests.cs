/*
 * Checks the program's start: the logo, then the main menu after a timed wait, and the update
 * scene when the stored Version is older.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void Logo_frames_then_the_main_menu()
	{
		// toMenu false stops before the wait that runs past the logo.
		Play.Start(toMenu: false);
		string logo = Play.Do("wait 0.5", "screen");
		Assert.Contains("scene Scene_Logo", logo);
		Assert.Contains("sprite corn_0", logo);
		string menu = Play.Do("wait 10", "screen");
		Assert.Contains("[audio] play music0", menu);
		Assert.Contains("scene Scene_MainMenu", menu);
		Assert.Contains("sprite bg 0 ", menu);
		Assert.Contains("sprite menu00 1 ", menu);
		Assert.Contains("sprite menu00 2 ", menu);
		Assert.Contains("sprite menu00 13 ", menu);
		// Matches both Exception and exception anywhere in the output.
		Assert.DoesNotContain("xception", menu);
	}

	[Fact]
	public void An_older_save_goes_to_the_update_scene_and_is_updated()
	{
		Play.Start();
		// Written into the first run's prefs, so the second start on the same file reads it.
		PlayerPrefs.SetString("Version", "0.9");
		Play.Start(Play.Prefs);
		Assert.Equal("Scene_Update", Application.loadedLevelName);
		Assert.Equal(MyGameSetting.ver, PlayerPrefs.GetString("Version"));
	}
}
