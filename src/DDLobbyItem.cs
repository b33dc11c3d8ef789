using System;
using UnityEngine;

// Text layout of the store screen (LobbyIap.EM_TEXT); other 2 is the caption box (w, h in px).
[Serializable]
public class DDLobbyItem : BaseDeviceDifference
{
	public virtual void Init()
	{
		base.Init_Text((int)LobbyIap.EM_TEXT.max);
		base.Init_Other((int)LobbyIap.EM_OTHERPOS.max);

		fontinfo_text[(int)LobbyIap.EM_TEXT.kill].type = (int)MYFONTKIND._Number_2;
		fontinfo_text[(int)LobbyIap.EM_TEXT.gold].type = (int)MYFONTKIND._Number_2;

		fontinfo_text[(int)LobbyIap.EM_TEXT.kill].color = new Color(0.68f, 0.06f, 0f);
		fontinfo_text[(int)LobbyIap.EM_TEXT.gold].color = new Color(0.93f, 0.89f, 0.16f);
		fontinfo_text[(int)LobbyIap.EM_TEXT.price].color = new Color(0.93f, 0.89f, 0.16f);
		fontinfo_text[(int)LobbyIap.EM_TEXT.caption].color = new Color(0.85f, 0.91f, 0.91f);
		fontinfo_text[(int)LobbyIap.EM_TEXT.own].color = new Color(0.16f, 0.66f, 0.81f);

		anchor_text[(int)LobbyIap.EM_TEXT.price] = TextAnchor.UpperRight;

		switch (MyDevice.Type)
		{
		case DEVICETYPE.Android480x800:
			// as DDLobbyWeapon: kill, gold in the top bar; name/price, own, caption rows under the grid
			pos_text[(int)LobbyIap.EM_TEXT.kill] = new Vector2(455, 14);
			pos_text[(int)LobbyIap.EM_TEXT.gold] = new Vector2(621, 14);
			pos_text[(int)LobbyIap.EM_TEXT.name] = new Vector2(40, 242);
			pos_text[(int)LobbyIap.EM_TEXT.price] = new Vector2(706, 242);
			pos_text[(int)LobbyIap.EM_TEXT.own] = new Vector2(40, 275);
			pos_text[(int)LobbyIap.EM_TEXT.caption] = new Vector2(40, 305);

			fontinfo_text[(int)LobbyIap.EM_TEXT.kill].size = 24;
			fontinfo_text[(int)LobbyIap.EM_TEXT.gold].size = 24;
			fontinfo_text[(int)LobbyIap.EM_TEXT.name].size = 28;
			fontinfo_text[(int)LobbyIap.EM_TEXT.price].size = 28;
			fontinfo_text[(int)LobbyIap.EM_TEXT.caption].size = 24;
			fontinfo_text[(int)LobbyIap.EM_TEXT.own].size = 24;

			// caption box in px: 560 wide (the buy button sits right of it), 5 lines of 24
			pos_other[(int)LobbyIap.EM_OTHERPOS.caption_wh] = new Vector2(560, 120);
			break;
		}
	}
}
