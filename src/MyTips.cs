using System.Collections.Generic;

/// <summary>
/// The tip texts of GameText/LOCAL/Tips (`id<TAB>text` a line), read on first use.
/// </summary>
public class MyTips
{
	private static Dictionary<int, string> tips;

	public static string GetTip(int id)
	{
		if (tips == null)
		{
			tips = new Dictionary<int, string>();
			List<CAPTIONINFO> list = new List<CAPTIONINFO>();
			CAPTIONINFO.Read("GameText/" + Global.LocalPath + "Tips", list);
			foreach (CAPTIONINFO info in list)
				tips[info.id] = info.text;
		}
		string text;
		return tips.TryGetValue(id, out text) ? text : string.Empty;
	}
}
