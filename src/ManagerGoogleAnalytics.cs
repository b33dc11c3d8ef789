/// <summary>
/// Game events sent to analytics as (category, action, label, value).
/// </summary>
public class ManagerGoogleAnalytics
{
	/// <summary>
	/// Something used in a stage: the kind, its id and how many.
	/// </summary>
	public static void Send_Analytics_UseTime(EM_ANALYTICSACTION action, int id, int count = 1)
	{
		GoogleAnalytics.TrackEvent("UseTime", action.ToString(), id.ToString(), count);
	}

	public static void Send_Analytics_Unlock(EM_ANALYTICSACTION action, int id)
	{
		GoogleAnalytics.TrackEvent("Unlock", action.ToString(), id.ToString(), 1);
	}

	public static void Send_Analytics_FirstBuy()
	{
		GoogleAnalytics.TrackEvent("FirstBuy", "firstbuy", string.Empty, 1);
	}
}
