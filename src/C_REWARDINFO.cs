using System.Collections.Generic;

/// <summary>
/// A stage table: the rows of Data/C_REWARDINFO, their fields as the file's header line names them.
/// </summary>
public class C_REWARDINFO
{
	public static List<string[]> list = new List<string[]>();

	public static void Read()
	{
		list = TableReader.Read("Data/C_REWARDINFO");
	}
}
