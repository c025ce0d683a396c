// Stand-ins for the ad plug-ins, AdMob's Android adapter and ChartBoost for Android (not their code):
// a banner created or removed, an interstitial cached and shown, each reported. Nothing is fetched.
using UnityEngine;

public class AdMobAndroidAdapter : MonoBehaviour {
	public void createBanner() { Engine.Report("banner shown"); }
	public void destroyBanner() { Engine.Report("banner removed"); }
}

public static class ChartBoostAndroid {
	// One cached interstitial at most; the host clears it when the app starts.
	public static bool cached;

	public static void init(string appId, string appSignature) { }

	public static void cacheInterstitial(string location) {
		cached = true;
		Engine.Report("interstitial cached");
	}

	public static bool hasCachedInterstitial(string location) { return cached; }

	public static void showInterstitial(string location) {
		cached = false;
		Engine.Report("interstitial shown");
	}
}
