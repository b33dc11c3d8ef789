using System;

/// <summary>
/// Item screen of the lobby: title, back, kill and gold (texts laid out by DDLobbyItem).
/// </summary>
[Serializable]
public class LobbyItem : LobbySimple
{
	public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
	{
		DDLobbyItem dd = new DDLobbyItem();
		dd.Init();
		Init_Screen(EM_LobbyState.item, dd);
	}
}
