// Plain stand-in for the Unity Ads network: ready once initialized; showing an ad logs it.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
			Debug.Log("Unity Ads initialized " + gameId);
		}

		public static bool isReady()
		{
			return initialized;
		}

		public static void Show()
		{
			Debug.Log("Unity Ads interstitial shown");
		}
	}
}
