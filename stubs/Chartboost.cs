// Stand-in for the Chartboost ad SDK: there is no ad service here. Each call logs what it was asked and
// shows no ad.
using UnityEngine;

public static class CBLocation
{
	public const string MainMenu = "Main Menu";
}

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Debug.Log("Chartboost: init");
	}

	public static void cacheInterstitial(string location)
	{
		Debug.Log("Chartboost: cacheInterstitial " + location);
	}

	public static void showInterstitial(string location)
	{
		Debug.Log("Chartboost: showInterstitial " + location + " (no ad shown)");
	}

	public static void showMoreApps()
	{
		Debug.Log("Chartboost: showMoreApps (no ad shown)");
	}
}
