// Stand-in for the maker's native plug-in: stage size and analytics. No network: each event sent prints one line.
using System;
using UnityEngine;

public static class dornetroUnityPlugin2
{
	public static int BASE_WIDTH, BASE_HEIGHT;

	public static void Initialize()
	{
	}

	public static void setStageSizeFitBaseSize(GameObject stage)
	{
	}

	public static void startGoogleAnalyticsCombo(string trackingId, string subTrackingId) { Console.WriteLine("[analytics] start " + trackingId + " " + subTrackingId); }

	public static void sendGoogleAnalyticsEvent(string category, string action, string label) { Console.WriteLine("[analytics] " + category + " " + action + " " + label); }
}
