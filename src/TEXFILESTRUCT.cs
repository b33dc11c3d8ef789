using System;

// One line of a sprite list (TexFile/NAME): centre in GM2 px, shown at start, parent sprite index.
[Serializable]
public class TEXFILESTRUCT
{
	public float x;
	public float y;
	public bool bShowBegin;
	public int parentIndex = -1;
	// Sprite index in its list (= atlas frame index), for CreateSpriteDynamic.
	public int index;
}
