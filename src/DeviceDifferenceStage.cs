using System;
using UnityEngine;

// Text layout of the stage: slot 0 the pause countdown digit, 1 kills, 2 gold, 3 and 4 the
// result's kills and gold; 5..29 spare.
[Serializable]
public class DeviceDifferenceStage : BaseDeviceDifference
{
	public virtual void Init()
	{
		base.Init_Text(30);

		for (int i = 0; i < 3; i++)
			fontinfo_text[i].type = (int)MYFONTKIND._Number_2;
		fontinfo_text[1].color = new Color(0.68f, 0.06f, 0f);
		fontinfo_text[2].color = new Color(0.93f, 0.89f, 0.16f);
		// the digit slides from the right edge to the centre (GUIMoveLine), centred on its point
		anchor_text[0] = TextAnchor.MiddleCenter;
		anchor_text[3] = anchor_text[4] = TextAnchor.MiddleCenter;

		switch (MyDevice.Type)
		{
		case DEVICETYPE.Android480x800:
			pos_text[0] = new Vector2(400, 240);
			fontinfo_text[0].size = 64;
			// kills and gold at the top left, right of their icons (sprites 11, 12)
			pos_text[1] = new Vector2(60, 12);
			pos_text[2] = new Vector2(60, 46);
			fontinfo_text[1].size = 24;
			fontinfo_text[2].size = 24;
			// the result's kills and gold (GameResult), on the result panel
			pos_text[3] = new Vector2(400, 170);
			pos_text[4] = new Vector2(400, 230);
			break;
		}
	}
}
