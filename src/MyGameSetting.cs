/// <summary>
/// Build settings.
/// </summary>
public class MyGameSetting
{
	public static string ver = "1.0.0";
	// Show the store button on the map screen.
	public static bool bIap = true;
}
