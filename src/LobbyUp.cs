using System;

/// <summary>
/// Upgrade screen of the lobby: title, back, kill and gold (texts laid out by DDLobbyRole).
/// </summary>
[Serializable]
public class LobbyUp : LobbySimple
{
	public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
	{
		DDLobbyRole dd = new DDLobbyRole();
		dd.Init();
		Init_Screen(EM_LobbyState.upgrade, dd);
	}
}
