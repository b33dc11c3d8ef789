/*
 * Checks a seven-digit activation code with a weighted digit checksum and returns reward entries
 * from a ScriptableObject asset that is loaded from Resources on first use. The accepted code is
 * kept in static saveCode, and once that string is non-empty every later check fails.
 */
using System;
using UnityEngine;

[Serializable]
public class ActiveRewardInfo
{
	public int type;

	public int count;
}

[Serializable]
public class ConfigActiveCode : ScriptableObject
{
	public string[] code;

	public ActiveRewardInfo[] reward;

	[NonSerialized]
	private static ConfigActiveCode activeCode;

	[NonSerialized]
	private static string saveCode = string.Empty;

	public static void SetCode(string code)
	{
		ConfigActiveCode.saveCode = code;
	}

	public static string GetCode()
	{
		return ConfigActiveCode.saveCode;
	}

	public static bool IsAlreadyGetReward()
	{
		return ConfigActiveCode.saveCode.Length > 0;
	}

	public static bool CheckCode(string code)
	{
		if (ConfigActiveCode.IsAlreadyGetReward())
		{
			return false;
		}
		if (ConfigActiveCode.activeCode == null)
		{
			ConfigActiveCode.activeCode = Resources.Load("ConfigActiveCode", typeof(ConfigActiveCode)) as ConfigActiveCode;
		}
		long value;
		if (!long.TryParse(code, out value))
		{
			return false;
		}
		if (ConfigActiveCode.CheckCode(value))
		{
			ConfigActiveCode.SetCode(code);
			return true;
		}
		return false;
	}

	public static bool CheckCode(long l)
	{
		// Accepts only 1000001 to 9999998. Digits from the left are weighted 9 down to 3, and the
		// sum must divide by 8. Example: 1234567 gives 9+16+21+24+25+24+21=140, and 140 % 8 = 4,
		// so it fails.
		if (l < 1000000L || l >= 10000000L || l == 1000000L || l == 9999999L)
		{
			return false;
		}
		long num = l / 1000000L * 9L;
		long num2 = l / 100000L % 10L * 8L;
		long num3 = l / 10000L % 10L * 7L;
		long num4 = l / 1000L % 10L * 6L;
		long num5 = l / 100L % 10L * 5L;
		long num6 = l / 10L % 10L * 4L;
		long num7 = l % 10L * 3L;
		long num8 = num + num2 + num3 + num4 + num5 + num6 + num7;
		return num8 % 8L == 0L;
	}

	public static ActiveRewardInfo[] GetRewardInfo()
	{
		if (ConfigActiveCode.activeCode == null)
		{
			ConfigActiveCode.activeCode = Resources.Load("ConfigActiveCode", typeof(ConfigActiveCode)) as ConfigActiveCode;
		}
		return ConfigActiveCode.activeCode.reward;
	}
}
