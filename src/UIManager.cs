using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI root's windows ("UI Root"): each message keeps what its window would show.
/// </summary>
public class UIManager : MonoBehaviour
{
	// Fantasy coins shown (PlayerPrefs "FantasyCoins").
	public int coins;
	// Volumes sent by the option screen, "sound|music".
	public string vol = string.Empty;
	// Open windows by name.
	public List<string> windows = new List<string>();
	public bool lobbyTouchLocked;
	public bool awakenButton;
	// Mission the unlock window offers.
	public int unlockMapId;

	public virtual void Awake()
	{
		coins = PlayerPrefs.GetInt("FantasyCoins");
	}

	public virtual void Init()
	{
		SetFantastCoins();
	}

	public virtual void SetFantastCoins()
	{
		coins = PlayerPrefs.GetInt("FantasyCoins");
	}

	public virtual void SetStageFantastCoins()
	{
		SetFantastCoins();
	}

	public virtual void ShowAwakenButton(bool show)
	{
		awakenButton = show;
	}

	public virtual void OpenHeroChipPurchaseWindow()
	{
		Open("heroChip");
	}

	public virtual void OpenSuperHeroChipPurchaseWindow()
	{
		Open("superHeroChip");
	}

	/// <summary>
	/// Opens the shop window, or closes it when open.
	/// </summary>
	public virtual void WindowCtr()
	{
		if (!windows.Remove("shop"))
			Open("shop");
	}

	public virtual void unlockMapToGo(int id_mission)
	{
		unlockMapId = id_mission;
		Open("unlockMap");
	}

	/// <summary>
	/// The pack window covers the lobby, which takes no touch until it is unlocked.
	/// </summary>
	public virtual void OpenPackWindows()
	{
		Open("pack");
		lobbyTouchLocked = true;
	}

	public virtual void loadVolToGo(string vol)
	{
		this.vol = vol;
	}

	public virtual void UnLockMainLobbyTouch()
	{
		lobbyTouchLocked = false;
		Debug.Log("UIManager lobby touch unlocked");
	}

	public virtual void closeBinngerWindow()
	{
		windows.Remove("beginner");
		Debug.Log("UIManager beginner window closed");
	}

	private void Open(string window)
	{
		if (!windows.Contains(window))
			windows.Add(window);
		Debug.Log("UIManager window " + window + " opened");
	}
}
