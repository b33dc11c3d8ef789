using System;

/// <summary>
/// Play time in seconds: in all, and on the day last played (day as yyyyMMdd).
/// </summary>
public class GAMETIMEINFO
{
	public static int total;
	public static int daily;
	public static string day = string.Empty;

	/// <summary>
	/// Adds a span of play; the daily count starts again on a new day.
	/// </summary>
	public static void SetGameTime(int seconds)
	{
		string today = DateTime.Now.ToString("yyyyMMdd");
		if (day != today)
		{
			day = today;
			daily = 0;
		}
		total += seconds;
		daily += seconds;
	}
}
