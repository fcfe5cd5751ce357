// Stand-in for the Google Play Games plugin: logs the achievement id and sends nothing.
using UnityEngine;

public static class GooglePlayPlugin
{
	public static void UnlockAchievement(string id)
	{
		Debug.Log("GooglePlayPlugin.UnlockAchievement(" + id + "): stand-in for the Google Play Games service; sends nothing");
	}
}
