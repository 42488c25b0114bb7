// Stand-in for the Android Native plugin's AdMob controller: rewarded videos and interstitials load on the next frame; shown, a rewarded video plays through the next frame, then rewards and closes, an interstitial closes; each ad shown is written to standard error.
using System;
using System.Collections;
using UnityEngine;

public class AndroidAdMobController : MonoBehaviour {

	public event Action<string, int> OnRewarded = delegate {};
	public event Action<int> OnRewardedVideoAdFailedToLoad = delegate {};
	public event Action OnRewardedVideoLoaded = delegate {};
	public event Action OnRewardedVideoAdClosed = delegate {};
	public event Action OnInterstitialClosed = delegate {};

	public bool IsInited { get; private set; }
	public string RewardedVideoAdUnitId { get; private set; } = string.Empty;
	public string InterstitialAdUnitId { get; private set; } = string.Empty;
	public bool IsInterstitialReady { get; private set; }

	bool rewardedVideoReady, rewardedVideoLoading, interstitialLoading;

	// The id serves every kind of ad that has no unit id yet.
	public void Init (string adUnitId) {
		IsInited = true;
		if (RewardedVideoAdUnitId.Length == 0) SetRewardedVideoAdUnitID(adUnitId);
		if (InterstitialAdUnitId.Length == 0) SetInterstitialAdUnitID(adUnitId);
	}

	public void SetRewardedVideoAdUnitID (string adUnitId) {
		RewardedVideoAdUnitId = adUnitId ?? string.Empty;
	}

	public void SetInterstitialAdUnitID (string adUnitId) {
		InterstitialAdUnitId = adUnitId ?? string.Empty;
	}

	public void LoadRewardedVideo () {
		if (rewardedVideoLoading) return;
		rewardedVideoLoading = true;
		StartCoroutine(LoadRewardedVideoNextFrame());
	}

	IEnumerator LoadRewardedVideoNextFrame () {
		yield return null;
		rewardedVideoLoading = false;
		if (!IsInited || RewardedVideoAdUnitId.Length == 0) {
			OnRewardedVideoAdFailedToLoad(1);
			yield break;
		}
		rewardedVideoReady = true;
		OnRewardedVideoLoaded();
	}

	// The video plays through the next frame, then rewards and closes.
	public void ShowRewardedVideo () {
		if (!rewardedVideoReady) return;
		rewardedVideoReady = false;
		Console.Error.WriteLine("ad: rewarded video " + RewardedVideoAdUnitId);
		StartCoroutine(PlayRewardedVideo());
	}

	IEnumerator PlayRewardedVideo () {
		yield return null;
		OnRewarded("reward", 1);
		OnRewardedVideoAdClosed();
	}

	public void LoadInterstitialAd () {
		if (interstitialLoading) return;
		interstitialLoading = true;
		StartCoroutine(LoadInterstitialNextFrame());
	}

	IEnumerator LoadInterstitialNextFrame () {
		yield return null;
		interstitialLoading = false;
		IsInterstitialReady = IsInited && InterstitialAdUnitId.Length > 0;
	}

	public void ShowInterstitialAd () {
		if (!IsInterstitialReady) return;
		IsInterstitialReady = false;
		Console.Error.WriteLine("ad: interstitial " + InterstitialAdUnitId);
		OnInterstitialClosed();
	}
}
