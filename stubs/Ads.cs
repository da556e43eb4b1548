// Stand-ins for the two ad services, Chartboost's interstitials and Mobilecore's offerwall (not to
// be had here): they show nothing and write one line a call.
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();

		public override string ToString() { return "Default"; }
	}

	public static class Chartboost {
		public static void cacheInterstitial(CBLocation location) { Debug.Log("ad: interstitial cached at " + location); }

		public static void showInterstitial(CBLocation location) { Debug.Log("ad: interstitial shown at " + location); }
	}
}

namespace UnityAndroid {

	public class MobilecoreAndroid {
		public MobilecoreAndroid(GameObject listener) { Debug.Log("ad: offerwall service started"); }

		public void ShowOfferwall() { Debug.Log("ad: offerwall shown"); }
	}
}
