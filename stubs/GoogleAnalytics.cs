// Stand-in for the GoogleAnalytics plugin: prints each event it is sent.
using UnityEngine;

public static class GoogleAnalytics
{
	public static void TrackEvent(string cat, string action, string label, int value)
	{
		Debug.Log("[analytics] " + cat + " / " + action + " / " + label + " / " + value);
	}
}
