using System;

/// <summary>
/// Weapon screen of the lobby: title, back, kill and gold (texts laid out by DDLobbyWeapon).
/// </summary>
[Serializable]
public class LobbyWeapon : LobbySimple
{
	public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
	{
		DDLobbyWeapon dd = new DDLobbyWeapon();
		dd.Init();
		Init_Screen(EM_LobbyState.weapon, dd);
	}
}
