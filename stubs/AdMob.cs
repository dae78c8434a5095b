// Plain stand-in for the AdMob network: logs what the player would see.
using UnityEngine;

public static class AdMob
{
	public static void StartAdMob()
	{
		Debug.Log("AdMob banner shown");
	}

	public static void StopAdMob()
	{
		Debug.Log("AdMob banner hidden");
	}

	public static void showInterstitial()
	{
		Debug.Log("AdMob interstitial shown");
	}
}
