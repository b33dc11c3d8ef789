using System;

/// <summary>
/// Game constants (Data/DEFAULTDATA: one row `soundheap_kill soundheap_gold`): the kills and the
/// gold that set off the heap sound.
/// </summary>
[Serializable]
public class DEFAULTDATA
{
	private static DEFAULTDATA data;

	public int soundheap_kill;
	public int soundheap_gold;

	public static DEFAULTDATA info
	{
		get
		{
			if (data == null)
			{
				string[] r = TableReader.Read("Data/DEFAULTDATA")[0];
				data = new DEFAULTDATA();
				data.soundheap_kill = int.Parse(r[0]);
				data.soundheap_gold = int.Parse(r[1]);
			}
			return data;
		}
	}
}
