using System.Collections.Generic;

/// <summary>
/// A stage table: the rows of Data/EMITTERINFO, their fields as the file's header line names them.
/// </summary>
public class EMITTERINFO
{
	public static List<string[]> list = new List<string[]>();

	public static void Read()
	{
		list = TableReader.Read("Data/EMITTERINFO");
	}
}
