using System;
using UnityEngine;

/// <summary>
/// Game-wide settings and flags.
/// </summary>
public class Global
{
	// Language folder joined into resource paths.
	public static string LocalPath = "zh_CN/";
	// Lite build: unlocks ask to buy the full game.
	public static bool bLite = false;
	// Offer the gift pack panel at menu start instead of the beginner gift.
	public static bool showGiftPack = false;
	// Beginner gift claimed (loaded by GameSaveLoad.Load).
	public static bool isGetBeginnerGift = false;
	public static Camera TheCamera;

	/// <summary>
	/// A paid pack may still be offered while not all four packs are bought.
	/// </summary>
	public static bool CanBuyPack()
	{
		return PlayerPrefs.GetInt("isBuyItemPack") != 1 || PlayerPrefs.GetInt("isBuySummonPack") != 1
			|| PlayerPrefs.GetInt("isBuyKevinPack") != 1 || PlayerPrefs.GetInt("isBuyBobPack") != 1;
	}
}
