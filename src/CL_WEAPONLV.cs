using System;

/// <summary>
/// The level of an owned weapon or seed (tree).
/// </summary>
[Serializable]
public class CL_WEAPONLV
{
	public int id;
	public int lv;
}
