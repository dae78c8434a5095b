// Plain stand-in for the StartApp network's script on "StartAppCaller": logs what the player would see.
using UnityEngine;

public class StartAppShowScript : MonoBehaviour
{
	public void ShowSplash()
	{
		Debug.Log("StartApp splash shown");
	}

	public void ShowStartAppInterstitial()
	{
		Debug.Log("StartApp interstitial shown");
	}
}
