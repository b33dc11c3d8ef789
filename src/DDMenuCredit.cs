/*
 * Sets up one credit text anchored at its lower right, choosing its position and font size by
 * device type; device types not listed keep whatever Init_Text set.
 */
using System;
using UnityEngine;

[Serializable]
public class DDMenuCredit : BaseDeviceDifference
{
    public virtual void Init()
    {
        this.Init_Text(1);
        this.anchor_text[0] = TextAnchor.LowerRight;
        switch (MyDevice.Type)
        {
            case DEVICETYPE.iPhone:
            case DEVICETYPE.iPhone4:
            case DEVICETYPE.Android320x480:
                // The iPhone family shares one 960x640 layout converted through CGM2TextPos;
                // iPhone4 gets size 20 and the others get 16.
                this.pos_text[0] = iPhoneConver.CGM2TextPos(new Vector2(960f, 640f));
                if (MyDevice.Type == DEVICETYPE.iPhone4)
                {
                    this.fontinfo_text[0].size = 20;
                    break;
                }
                this.fontinfo_text[0].size = 16;
                break;
            case DEVICETYPE.iPhone5:
                // The remaining devices use raw screen-size coordinates with no conversion.
                this.pos_text[0] = new Vector2(1136f, 640f);
                this.fontinfo_text[0].size = 20;
                break;
            case DEVICETYPE.iPad:
                this.pos_text[0] = new Vector2(1024f, 768f);
                this.fontinfo_text[0].size = 20;
                  break;
            case DEVICETYPE.Android480x800:
                this.pos_text[0] = new Vector2(800f, 480f);
                this.fontinfo_text[0].size = 20;
                break;
        }
    }
}
