using System;
using System.Collections.Generic;

/// <summary>
/// The stars a role has won: a mission's three stars are the keys id_mission + 0, 1 and 2.
/// </summary>
[Serializable]
public class C_ROLESTARPLUS
{
	public int id;
	public List<int> list_star = new List<int>();

	public virtual bool IsStarGet(int key)
	{
		return list_star.Contains(key);
	}
}
