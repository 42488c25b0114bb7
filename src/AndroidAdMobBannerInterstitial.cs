using UnityEngine;
using SA.Common.Pattern;

public class AndroidAdMobBannerInterstitial : MonoBehaviour {


	public string InterstitialUnityId;



	void Awake() {
		InitAdMob();
		//Load the next interstitial once one is closed
		Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed -= HandleInterstitialClosed;
		Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += HandleInterstitialClosed;

		Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();

	}


	// Called by Game every 15 ad events
	public void ShowBanner() {
		InitAdMob();
		//If the interstitial is loaded, show it, otherwise load it for next time
		if (Singleton<AndroidAdMobController>.Instance.IsInterstitialReady) {
			Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
		} else {
			Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
		}

	}

	void InitAdMob() {
		if (Singleton<AndroidAdMobController>.Instance.IsInited) {
			// Initialization is done, we may change ad unit IDs now:
			if (!Singleton<AndroidAdMobController>.Instance.InterstitialAdUnitId.Equals(InterstitialUnityId)) {
				Singleton<AndroidAdMobController>.Instance.SetInterstitialAdUnitID(InterstitialUnityId);
			}

		} else {
			Singleton<AndroidAdMobController>.Instance.Init(InterstitialUnityId);
		}
	}

	static void HandleInterstitialClosed() {
		Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
	}
}
