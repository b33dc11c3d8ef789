using System;
using UnityEngine;

// Text layout of the hero screen (LobbyRole.EM_TEXT), also used by the map screen (same first six slots).
[Serializable]
public class DDLobbyRole : BaseDeviceDifference
{
	public virtual void Init()
	{
		base.Init_Text((int)LobbyRole.EM_TEXT.max);
		base.Init_Other((int)LobbyRole.EM_OTHERPOS.max);

		fontinfo_text[(int)LobbyRole.EM_TEXT.kill].type = (int)MYFONTKIND._Number_2;
		fontinfo_text[(int)LobbyRole.EM_TEXT.gold].type = (int)MYFONTKIND._Number_2;
		fontinfo_text[(int)LobbyRole.EM_TEXT.FantasyCoin].type = (int)MYFONTKIND._Number_2;

		fontinfo_text[(int)LobbyRole.EM_TEXT.kill].color = new Color(0.68f, 0.06f, 0f);
		fontinfo_text[(int)LobbyRole.EM_TEXT.gold].color = new Color(0.93f, 0.89f, 0.16f);
		fontinfo_text[(int)LobbyRole.EM_TEXT.FantasyCoin].color = new Color(0.93f, 0.89f, 0.16f);
		fontinfo_text[(int)LobbyRole.EM_TEXT.type].color = new Color(0.16f, 0.66f, 0.81f);
		fontinfo_text[(int)LobbyRole.EM_TEXT.price].color = new Color(0.93f, 0.89f, 0.16f);
		fontinfo_text[(int)LobbyRole.EM_TEXT.caption].color = new Color(0.85f, 0.91f, 0.91f);

		anchor_text[(int)LobbyRole.EM_TEXT.price] = TextAnchor.UpperRight;
		anchor_text[(int)LobbyRole.EM_TEXT.point] = TextAnchor.UpperCenter;
		anchor_text[(int)LobbyRole.EM_TEXT.FantasyCoin] = TextAnchor.UpperRight;

		switch (MyDevice.Type)
		{
		case DEVICETYPE.Android480x800:
			// kill and gold in the top bar, right of their icons
			pos_text[(int)LobbyRole.EM_TEXT.kill] = new Vector2(455, 14);
			pos_text[(int)LobbyRole.EM_TEXT.gold] = new Vector2(621, 14);
			pos_text[(int)LobbyRole.EM_TEXT.FantasyCoin] = new Vector2(790, 14);
			// star points under the selected hero; name, type and price rows; caption below
			pos_text[(int)LobbyRole.EM_TEXT.point] = new Vector2(400, 215);
			pos_text[(int)LobbyRole.EM_TEXT.name] = new Vector2(40, 250);
			pos_text[(int)LobbyRole.EM_TEXT.price] = new Vector2(760, 250);
			pos_text[(int)LobbyRole.EM_TEXT.type] = new Vector2(40, 285);
			pos_text[(int)LobbyRole.EM_TEXT.caption] = new Vector2(40, 320);

			fontinfo_text[(int)LobbyRole.EM_TEXT.kill].size = 24;
			fontinfo_text[(int)LobbyRole.EM_TEXT.gold].size = 24;
			fontinfo_text[(int)LobbyRole.EM_TEXT.FantasyCoin].size = 24;
			fontinfo_text[(int)LobbyRole.EM_TEXT.name].size = 28;
			fontinfo_text[(int)LobbyRole.EM_TEXT.price].size = 24;

			// caption box in px: 520 wide, 5 lines of 20
			pos_other[(int)LobbyRole.EM_OTHERPOS.caption_wh] = new Vector2(520, 100);
			break;
		}
	}
}
