using System;
using UnityEngine;

// Font of one text slot (element of BaseDeviceDifference.fontinfo_text).
[Serializable]
public class FONTINFO
{
	public int size = 20;
	public int type;
	public Color color = Color.white;
}
