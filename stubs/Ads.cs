// Stand-ins for the ad services (Unity Ads, and the Google Mobile Ads demo script): no ad is shown,
// each call prints itself.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static void Initialize(string appId, bool testMode) {
			Console.WriteLine("Advertisement.Initialize " + appId);
		}
	}
}

public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour {

	public void ShowInterstitial() {
		print("ShowInterstitial");
	}
}
